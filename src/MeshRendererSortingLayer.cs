/*
 * Gives this object's MeshRenderer the sorting layer name and order set in the Inspector, once at
 * Start.
 */
using UnityEngine;

public class MeshRendererSortingLayer : MonoBehaviour
{
    public string mSortingLayer;
    public int mSortingOrder;

    void Start()
    {
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        meshRenderer.sortingLayerName = mSortingLayer;
        meshRenderer.sortingOrder = mSortingOrder;
    }

    void Update()
    {
    }
}
