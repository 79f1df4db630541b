/*
 * Reskins a team's textures in place. For each texture in OriginalTextures, it loads the Resources
 * asset named by team name, "_" and that texture's name, encodes it to PNG, and loads those bytes
 * into the original texture. Anything that already references the originals then shows the new
 * team's look without being reassigned. Afterwards a coroutine unloads the assets left unused.
 */
using UnityEngine;
using System.Collections;

public class TeamChanger : MonoBehaviour {
	
	public string CurrentTeamName;
	public Texture2D[] OriginalTextures = new Texture2D[2];

	
	
	void Start () {

	}
	
	public void LoadTextures (string name){
		CurrentTeamName = name;
		
		Texture2D TempTexture = null;
		string TextureName = name+"_"+OriginalTextures[0].name;
		for(int i = 0;i<OriginalTextures.Length;i++)
		{
			TextureName = name+"_"+OriginalTextures[i].name;
			TempTexture = Resources.Load(TextureName, typeof(Texture2D)) as Texture2D;
			// EncodeToPNG needs the loaded texture to be readable, and the result is discarded
			// once its bytes are copied.
			byte[] NewBytes = TempTexture.EncodeToPNG();
			TempTexture = null;
			OriginalTextures[i].LoadImage(NewBytes);
		}
		StartCoroutine("ChangingTexture");
	}
	IEnumerator ChangingTexture (){

		AsyncOperation Op = Resources.UnloadUnusedAssets();
		Debug.Log("Unloading..."+CurrentTeamName+"_"+OriginalTextures[0].name);
		
		yield return Op;
		
	}	
	void Update () {

	}

	
}
