/*
 * Names the part of a model that a uv lands on. The map texture is sampled at the uv, and the
 * sample's colour is matched to the nearest of the inspector-edited regions, each of which is a
 * name plus a colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureMap : MonoBehaviour
{
	[System.Serializable]
	public class Reigon
	{
		public string nameTag = "Nothing";
		public Color ColorTag = Color.black;
	}
	
	public Texture2D mapTexture;
	[SerializeField]
	private List<Reigon> regions = new List<Reigon>();
	
	/// <summary>
	/// Nearest match by squared RGB distance, with alpha ignored. Ties keep the earlier region, and
	/// an empty list returns -1. Example: a sample of (0.9, 0, 0) tested against red and black
	/// picks red, at 0.01 versus 0.81.
	/// </summary>
	private int FindRegionByColorTag(Color sample,List<Reigon> regionList)
	{
		int index = -1;
		float minMagnitude = float.MaxValue;
		Vector3 offset = Vector3.zero;
		
		for(int i=0; i<regionList.Count; i++)
		{
			offset.x = regionList[i].ColorTag.r - sample.r;
			offset.y = regionList[i].ColorTag.g - sample.g;
			offset.z = regionList[i].ColorTag.b - sample.b;
			if(offset.sqrMagnitude < minMagnitude)
			{
				minMagnitude = offset.sqrMagnitude;
				index = i;
			}
		}
		
		return index;
	}

    private int FindRegionByAlphaTag(float alpha, List<Reigon> regionList)
    {
        int index = -1;
        float minMagnitude = float.MaxValue;
        float offset = 0;

        for (int i = 0; i < regionList.Count; i++)
        {
            Debug.Log(regionList[i].ColorTag);
            offset = regionList[i].ColorTag.a - alpha;
            if (Mathf.Abs(offset) < minMagnitude)
            {
                minMagnitude = Mathf.Abs(offset);
                index = i;
            }
        }

        return index;
    }
	
	public string FindRegionByTextureCoordinate(Vector2 uv)
	{
		// GetPixelBilinear blends neighbouring texels, so samples at region borders are mixed
		// colours resolved by the nearest-colour match. The texture must be readable for this
		// call.
		Color tmpColor = mapTexture.GetPixelBilinear(uv.x,uv.y);
		
		int index = FindRegionByColorTag(tmpColor,regions);
		
		if(index != -1)
			return regions[index].nameTag;

		// Only reached when regions is empty.
		return "Nothing";
	}
}
