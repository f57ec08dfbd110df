/*
 * Deactivates its own GameObject as soon as Unity calls Start.
 */
using UnityEngine;
using VoxelBusters.CoreLibrary;
using VoxelBusters.NativePlugins;

public class iOSOnlyObject: MonoBehaviour {
    void Start() {
        gameObject.SetActive(false);
    }
}
