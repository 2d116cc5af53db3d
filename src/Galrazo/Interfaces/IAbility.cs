/*
 * Generic contract for an ability used on a player value of type T.
 */
namespace Galrazo.Interfaces
{
    public interface IAbility<T>
    {
        void UseAbility(T player);
    }
}
