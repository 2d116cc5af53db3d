/*
 * Contract for a tower state, exposing one parameterless Update method.
 */
namespace Galrazo.Interfaces
{
    public interface ITowerState
    {
        void Update();
    }
}
