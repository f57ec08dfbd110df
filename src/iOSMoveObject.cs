/*
 * Exposes two Inspector-editable fields, a flag and a position, with no methods.
 */
using UnityEngine;
using VoxelBusters.CoreLibrary;
using VoxelBusters.NativePlugins;

public class iOSMoveObject : MonoBehaviour {
    [SerializeField]
    bool move = false;
    [SerializeField]
    Vector3 newPos = Vector3.zero;
}
