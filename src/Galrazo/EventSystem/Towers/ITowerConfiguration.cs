/*
 * Contract of four methods, each returning a string for its lettered tower.
 */
namespace Galrazo.EventSystem.Towers
{
    public interface ITowerConfiguration
    {
        string aTower();
        string bTower();
        string xTower();
        string yTower();
    }
}
