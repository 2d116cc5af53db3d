/*
 * Abstract base for the game's managers, with only a protected empty constructor.
 */
using UnityEngine;

namespace Galrazo.EventSystem{
    public abstract class Manager {
        protected Manager(){}
    }
}
