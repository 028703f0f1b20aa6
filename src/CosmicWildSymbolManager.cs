/*
 * Holds an inspector-set array of Spine skeleton data assets and defines no behaviour.
 */
using UnityEngine;

public class CosmicWildSymbolManager : MonoBehaviour {
    [SerializeField]
    private Spine.Unity.SkeletonDataAsset[]   arrSkaSymbolData;
}
