/*
 * Mode sets for the particle system, each enum choosing one option of a setting such as source,
 * sorting, color, collision, manipulators, transitions or events. Every enum except
 * PLAYGROUNDORIGINC gives each member an explicit value, so reordering members keeps the stored
 * integers.
 */
using UnityEngine;

namespace ParticlePlayground
{
	public enum EVENTINHERITANCEC
	{
		User     = 0,
		Particle = 1,
		Source   = 2
	}

	public enum INDIVIDUALTRANSITIONTYPEC
	{
		/// <summary>
		/// Inherit is value zero, so an unset field of this type defaults to it.
		/// </summary>
		Inherit = 0,
		Linear  = 1,
		EaseIn  = 2,
		EaseOut = 3
	}

	public enum MANIPULATORPROPERTYTRANSITIONC
	{
		None   = 0,
		Lerp   = 1,
		Linear = 2
	}

	public enum BRUSHDETAILC
	{
		Perfect = 0,
		High    = 1,
		Medium  = 2,
		Low     = 3
	}

	public enum PIXELMODEC
	{
		Bilinear = 0,
		Pixel32  = 1
	}

	public enum OVERFLOWMODEC
	{
		SourceTransform = 0,
		World			= 1,
		SourcePoint		= 2
	}

	public enum SOURCEC
	{
		State = 0,
		Transform = 1,
		WorldObject = 2,
		SkinnedWorldObject = 3,
		Script = 4,
		Paint = 5,
		Projection = 6
	}

	public enum SORTINGC
	{
		Scrambled          = 0,
		ScrambledLinear    = 1,
		Burst              = 2,
		Linear             = 3,
		Reversed           = 4,
		NearestNeighbor    = 5,
		NearestNeighborReversed = 6,
		Custom = 7
	}

	public enum EVENTTYPEC
	{
		/// <summary>
		/// Birth is 0 and Death 1 here, the reverse of ScriptTrigger, so casting an integer between
		/// the two enums swaps them.
		/// </summary>
		Birth     = 0,
		Death     = 1,
		Collision = 2,
		Time      = 3
	}

	public enum COLLISIONTYPEC
	{
		Physics3D = 0,
		Physics2D = 1
	}

	public enum COLORSOURCEC
	{
		Source        = 0,
		LifetimeColor =	1,
		LifetimeColors  = 2
	}

	public enum MANIPULATORTYPEC
	{
		None = 0,
		Attractor = 1,
		AttractorGravitational = 2,
		Repellent = 3,
		Property = 4,
		Combined = 5,
		Vortex = 6
	}

	public enum MANIPULATORSHAPEC
	{
		Sphere = 0,
		Box    = 1
	}

	public enum MANIPULATORPROPERTYTYPEC
	{
		None                = 0,
		Color               = 1,
		Velocity            = 2,
		AdditiveVelocity    = 3,
		Size                = 4,
		Target              = 5,
		Death               = 6,
		/// <summary>
		/// Attractor is 7 here but 1 in MANIPULATORTYPEC, so members with the same name do not
		/// share integers across these enums.
		/// </summary>
		Attractor           = 7,
		Gravitational       = 8,
		Repellent           = 9,
		LifetimeColor       = 10,
		Vortex              = 11,
		MeshTarget          = 12,
		SkinnedMeshTarget   = 13,
		Turbulence			= 14
	}

	public enum TURBULENCETYPE
	{
		None        = 0,
		Simplex     = 1,
		Perlin      = 2
	}

	public enum LERPTYPEC
	{
		PositionColor = 0,
		Position      = 1,
		Color         = 2
	}

	public enum TRANSITIONTYPEC
	{
		Linear  = 0,
		EaseIn  = 1,
		EaseOut = 2
	}

	public enum VELOCITYBENDINGTYPEC
	{
		SourcePosition       = 0,
		ParticleDeltaPosition = 1
	}

	public enum VALUEMETHOD
	{
		Constant                = 0,
		RandomBetweenTwoValues  = 1
	}

	public enum TARGETSORTINGC
	{
		Scrambled = 0,
		Linear    = 1,
		Reversed  = 2
	}

	public enum EVENTBROADCASTC
	{
		Target         = 0,
		EventListeners = 1,
		Both           = 2
	}
	
  public enum PLAYGROUNDORIGINC {
    /// <summary>
    /// Implicit values run 0 to 8 row by row, so value / 3 is the row and value % 3 the column,
    /// e.g. MiddleRight 5 is row 1, column 2.
    /// </summary>
    TopLeft,
    TopCenter,
    TopRight,
    MiddleLeft,
    MiddleCenter,
    MiddleRight,
    BottomLeft,
    BottomCenter,
    BottomRight
  }
}
