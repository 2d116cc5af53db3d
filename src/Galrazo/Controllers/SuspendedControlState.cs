using Galrazo.Interfaces;

namespace Galrazo.Controllers
{
    /// <summary>
    /// The state of a turret that something else controls: it does nothing each frame.
    /// </summary>
    public class SuspendedControlState : ITowerState
    {
        public void Update()
        { }
    }
}
