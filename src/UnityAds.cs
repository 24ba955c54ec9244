/*
 * Shows one ad when the scene starts and then reloads Global.m_currentGameLevel. Each frame while
 * m_bAds is set, Ads shows the ad once it is ready, gives up after m_timeout seconds counted from
 * Start, or loads the level at once when ads are unsupported. m_bAds is then cleared so this runs
 * only once.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour {
	
	float m_startTime;
	bool m_bAds;
	float m_timeout = 2f;

	void Awake()
	{
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize("YOUR_GAME_ID", false);
		} else {
			Debug.Log("Platform not supported");
		}
	}

	// Use this for initialization
	void Start()
	{
		m_bAds		= true;
		m_startTime = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
	void Update()
	{
		Ads();
	}

	void Ads()
	{
		if (!m_bAds)
		{
			return;
		}

		if (Advertisement.isSupported)
		{
			if (Advertisement.isInitialized && Advertisement.isReady()) {
				
				ShowOptions options = new ShowOptions();
				options.pause = true;
				options.resultCallback = HandleShowResult;
				
				// The level is loaded from HandleShowResult when the ad ends, not here.
				Advertisement.Show (null, options);
			}
			else if (Time.timeSinceLevelLoad - m_startTime > m_timeout)
			{
				// The ad is still not ready after the timeout, so the timeout is counted and saved
				// before the level loads.
				Global.m_adsTimeout ++;
				Debug.LogError("The ad timeout." + Global.m_adsTimeout);
				Global.SaveData();
				Global.GetAdsCount();
				
				Application.LoadLevel(Global.m_currentGameLevel);
			}
			else
			{
				return;
			}
		}
		else
		{
			// No ad can be shown on this platform, so the current game level loads at once.
			Global.GetAdsCount();
			Application.LoadLevel(Global.m_currentGameLevel);
		}

		m_bAds = false;
	}

	void HandleShowResult(ShowResult result) {
		
		// Each outcome bumps its own counter in Global; any other result bumps none but still
		// saves and loads the level.
		switch (result) {
			case ShowResult.Finished:
				Global.m_adsFinished ++;
				Debug.Log("The ad was successfully shown." + Global.m_adsFinished);
				break;			
			case ShowResult.Skipped:
				Global.m_adsSkipped ++;
				Debug.Log("The ad was skipped before reaching the end." + Global.m_adsSkipped);
				break;		
			case ShowResult.Failed:
				Global.m_adsFailed ++;
				Debug.LogError("The ad failed to be shown." + Global.m_adsFailed);
				break;
		}

		Global.SaveData();
		Global.GetAdsCount();

		Application.LoadLevel(Global.m_currentGameLevel);
	}
}
