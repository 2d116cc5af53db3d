using UnityEngine;
using System.Collections.Generic;

namespace Galrazo.EventSystem.Managers{
    [System.Serializable]
    public class ObjectManager : Manager {
        /// <summary>
        /// The contents of the objectmap, however it is going to be filled
        /// at runtime instead of through the inspector. This will be done
        /// in the Awake() method of the GameManager.
        /// </summary>
        public Dictionary<string,GameObject> objectMap = new Dictionary<string, GameObject>();
        public ObjectManager(){}

        /// <summary>
        /// Adding a key that is already present throws.
        /// </summary>
        public void Add(string key, GameObject obj){
            objectMap.Add(key,obj);
        }

        public void Remove(string key){
            objectMap.Remove(key);
        }

        /// <summary>
        /// A missing key is logged, and then the indexer throws KeyNotFoundException.
        /// </summary>
        public GameObject Get(string key){
            if(! objectMap.ContainsKey(key)){
                Debug.Log("NO KEY: " + key);
            }
            return objectMap[key];
        }
    }
}
