/*
 * Downloads an asset bundle, using Unity's cache when the version number matches, shows its
 * progress on an NGUI slider and label every frame, then loads the named level.
 */
using System.Collections;
using UnityEngine;

public class LoadAssetBundle : MonoBehaviour 
{
	public string nameOfLevelToLoad;
	public string urlToLoadFrom;
	public int versionNumber;
	float progress;
	public bool hasNGUI;
	public UISlider progressBar;
	public WWW download;
	public UILabel progressText;
	
	public void Start()
	{
		StartCoroutine(WaitForLevelToDownload());
	}

	public void Update()
	{
		// download.progress runs from 0 to 1, and the label shows it scaled to 0–100.
		progress = download.progress*100f;
		progressBar.sliderValue = download.progress;
		progressText.text = progress.ToString();
	}
	
	public IEnumerator WaitForLevelToDownload()
	{
		download = WWW.LoadFromCacheOrDownload(urlToLoadFrom, versionNumber);
		yield return download;
		if (download.error != null) 
		{
			Debug.LogError(download.error);
			yield return download.error;
		}
		AssetBundle bundle = download.assetBundle;
		
		Application.LoadLevel(nameOfLevelToLoad);
	}

	public void ShowProgress()
	{
	}
}
