/*
 * Keeps the instances made from each prefab. Spawn reuses an inactive instance that is not
 * destroyed, or instantiates a new one, then places and activates it; Despawn deactivates it so
 * that it can be spawned again.
 */
using System.Collections.Generic;
using UnityEngine;

public static class IXDENIAObjectPool {
  
  private static Dictionary<GameObject, List<GameObject>> instancesByPrefab = new Dictionary<GameObject, List<GameObject>>();
  
  public static GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot) {
    if (!instancesByPrefab.ContainsKey(prefab)) {
      instancesByPrefab[prefab] = new List<GameObject>();
    }
    List<GameObject> instances = instancesByPrefab[prefab];
    // Destroyed instances, as after a scene reload or an explosion, leave the pool.
    instances.RemoveAll(instance => instance == null);
    GameObject go = instances.Find(instance => !instance.activeSelf);
    if (go == null) {
      go = (GameObject)Object.Instantiate(prefab, pos, rot);
      instances.Add(go);
    }
    go.transform.position = pos;
    go.transform.rotation = rot;
    go.SetActive(true);
    return go;
  }
  
  public static void Despawn(GameObject go) {
    go.SetActive(false);
  }
}
