/*
 * Serializable group of UI references: parent, progress bar image, count and level texts, effect
 * and max icon.
 */
using UI2.Lobby.Models;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BasicInfo
{
	public GameObject Parent;
	public Image PrograssBar;
	public Text CountField;
	public Text LevelField;
	public GameObject Effect;
	public GameObject MaxIcon;
}
