/*
 * Checks every frame until the input manager exposes a tower configuration, then builds the
 * name-to-sprite map once. It then sets the four action-bar images from the tower names the
 * configuration gives for slots a, b, x and y. After that, Update does no more work, so later
 * changes only show if setImages is called again.
 */
using UnityEngine;
using System.Collections.Generic;
using Galrazo.EventSystem;
using Galrazo.EventSystem.Towers;
using UnityEngine.UI;

public class PlayerActionBarImageSetter : MonoBehaviour {
    private ITowerConfiguration towerConfig;
    public Sprite MachineGun;
    public Sprite Rocket;
    public Sprite Sniper;
    public Sprite Fear;
    public Sprite Poison;
    public Sprite Slow;
    public Sprite Betrayal;
    public Sprite None;

    Dictionary<string, Sprite> SpriteDictionary = new Dictionary<string, Sprite>();

    // Update is called once per frame
    void Update () {
        // The null check makes the map build only once, because Dictionary.Add throws on a
        // duplicate key.
        if (towerConfig == null)
        {
            towerConfig = GameManager.Instance.InputManager.TowerConfig;
            if (towerConfig != null)
            {
                InitializeDictionary();
                setImages();
            }
        }
    }

    private void InitializeDictionary()
    {
        SpriteDictionary.Add("betrayal", Betrayal);
        SpriteDictionary.Add("fear", Fear);
        SpriteDictionary.Add("machine", MachineGun);
        SpriteDictionary.Add("poison", Poison);
        SpriteDictionary.Add("rocket", Rocket);
        SpriteDictionary.Add("slow", Slow);
        SpriteDictionary.Add("sniper", Sniper);
        // "none" supplies the image for a slot with no tower in it.
        SpriteDictionary.Add("none", None);
    }

    /// <summary>
    /// Button1 to Button4 map to slots a, b, x and y. A tower name with no entry in the map throws
    /// KeyNotFoundException.
    /// </summary>
    public void setImages()
    {
        this.transform.Find("Button1").GetComponent<Image>().sprite = SpriteDictionary[towerConfig.aTower()];
        this.transform.Find("Button2").GetComponent<Image>().sprite = SpriteDictionary[towerConfig.bTower()];
        this.transform.Find("Button3").GetComponent<Image>().sprite = SpriteDictionary[towerConfig.xTower()];
        this.transform.Find("Button4").GetComponent<Image>().sprite = SpriteDictionary[towerConfig.yTower()];
    }
}
