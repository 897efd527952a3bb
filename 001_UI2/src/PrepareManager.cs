/*
 * Startup step: checks server maintenance and shows the client version. An Error result shows the
 * under-construction UI; any other result starts the bundle check and update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Net.WWW.Information;
using Common.StaticInfo;
using Utility;

public class PrepareManager : MonoBehaviour 
{
	public ServerSelector ServerSelector;
	public BundleManager TheBundleManager;
	public GameObject UnderConstructionUI;
	public Text ClientVersionText;

	public void Start () 
	{
		// Subscribing before CheckMaintenance means a result reported during that call still
		// arrives.
		ServerSelector.ServerMaintenanceChecked += ServerMaintenanceChecked;
		ServerSelector.CheckMaintenance();
		ClientVersionText.text = string.Format("{0}.{1}", Types.Constants.Version, Types.Constants.Revision);
	}

	private void ServerMaintenanceChecked(CheckInfo.CheckStateInfo info)
	{
        
		if (info == CheckInfo.CheckStateInfo.Error)
		{
			UnderConstructionUI.SetActive(true);
		}
		else
		{
			TheBundleManager.StartCheckAndUpdate();
		}        
	}



}
