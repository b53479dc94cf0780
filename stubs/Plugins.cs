// Stand-ins for the outside plug-ins the scripts call: Invector's character and damage, the
// ConsoliAds ad service (shows no ad) and the minimap asset (draws no map).
using System;
using UnityEngine;

namespace Invector
{
	public class vCharacter : MonoBehaviour
	{
		public float currentHealth, maxHealth;
		public void TakeDamage(Damage damage) => currentHealth -= damage.value;
		public void ShowText(string text) => print(text);
	}
}

[Serializable]
public class Damage
{
	public float value;
}

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds();
	public void ShowInterstitial(int placement) => Console.WriteLine("ConsoliAds: interstitial " + placement + " asked, no ad shown");
}

public class bl_MiniMapItem : MonoBehaviour
{
	/// <summary>No minimap is drawn here, so there is no icon to take away.</summary>
	public void DestroyItem(bool immediate) { }
}
