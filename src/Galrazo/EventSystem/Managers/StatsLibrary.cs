/*
 * Declares an empty class with no fields or methods.
 */
using UnityEngine;

namespace Galrazo.EventSystem.Managers
{
    public class StatsLibrary
    {
    }
}
