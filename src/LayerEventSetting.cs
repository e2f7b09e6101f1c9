/*
 * Serializable layer number whose getter maps any negative value to -1.
 */
using UnityEngine;

[System.Serializable]
public class LayerEventSetting
{
    public int layerID;

    public int GetLayerID()
    {
        if (layerID < 0)
            return -1;

        return layerID;
    }
}
