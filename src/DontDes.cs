/*
 * Keeps its object across scene loads and destroys any later duplicate.
 */
using UnityEngine;

public class DontDes : MonoBehaviour {
  private void Awake() {
    DontDestroyOnLoad(this);
    if (FindObjectsOfType(GetType()).Length > 1) {
      Destroy(gameObject);
    }
  }
}
