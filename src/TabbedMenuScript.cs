/*
 * Runs the marketplace tabs. When a tab isn't already open, its show method destroys the current
 * panel and adds a fresh copy of the tab prefab under HolderPanel. It also sets the title and
 * description and highlights its button after clearing all five. tabIndex holds the open tab, 1 to
 * 5, so clicking the open tab again does nothing, and Start opens Hooks.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabbedMenuScript : MonoBehaviour {
	
	public GameObject HolderPanel, HooksTab, LinesTab, CaptianJacketsTab, BaitsTab, PulseGunTab;
	
	public GameObject HooksButton, LinesButton, CaptianJacketsButton, BaitsButton, PulseGunButton;
	
	public Text marketTitle, Description; 
	
	private GameObject currentTab;
	
	/// <summary>
	/// Starts at 0, so the first showHooksTab call passes its check.
	/// </summary>
	private int tabIndex;
	private Color selectedColor;
	
	void Start()
	{ 
		// Opaque white marks the selected button, and transparent white in resetButtonsColor hides
		// the rest.
		selectedColor = new Color(1f, 1f, 1f, 1f);
		resetButtonsColor ();
		showHooksTab ();
	} 
	
	private void resetButtonsColor()
	{ 
		Color noColor = new Color(1f, 1f, 1f, 0f);
		// The Hooks button's ColorBlock is the template, so all five buttons get its other colors,
		// such as the pressed color.
		ColorBlock custonButonColorBlock = HooksButton.GetComponent <Button>().colors;
		custonButonColorBlock.normalColor = noColor;
		custonButonColorBlock.highlightedColor = noColor;
		HooksButton.GetComponent <Button>().colors = custonButonColorBlock;
		LinesButton.GetComponent <Button>().colors = custonButonColorBlock;
		CaptianJacketsButton.GetComponent <Button>().colors = custonButonColorBlock;
		BaitsButton.GetComponent <Button>().colors = custonButonColorBlock;
		PulseGunButton.GetComponent <Button>().colors = custonButonColorBlock;
		
	} 
	
	private void setButtonColor(GameObject selectedButton)
	{
		ColorBlock custonButonColorBlock = selectedButton.GetComponent <Button>().colors;
		custonButonColorBlock.normalColor = selectedColor;
		custonButonColorBlock.highlightedColor = selectedColor;
		selectedButton.GetComponent <Button>().colors = custonButonColorBlock;
	}
	
	private void initializePanel(GameObject initPanel)
	{ 
		currentTab = (GameObject)Instantiate(initPanel);
		// Passing false keeps the prefab's local layout instead of its world position under the
		// new parent.
		currentTab.transform.SetParent(HolderPanel.transform, false);
	} 
	
	
	public void showHooksTab()
	{ 
		if (tabIndex != 1) {
			Destroy (currentTab);
			marketTitle.text = "HOOKS";
			resetButtonsColor ();
			setButtonColor (HooksButton);
			initializePanel (HooksTab);
			tabIndex = 1;
			// Description indices are 0-based, one less than tabIndex.
			setDescription(0);
		} 
	} 
	
	public void showLinesTab()
	{
		if (tabIndex != 2) {
			Destroy (currentTab);
			marketTitle.text = "LINES";
			resetButtonsColor ();
			setButtonColor (LinesButton);
			initializePanel (LinesTab);
			tabIndex = 2;
			setDescription(1);
		}
	}
	
	public void showCaptianJacketsTab()
	{ 
		if (tabIndex != 3) {
			Destroy (currentTab);
			marketTitle.text = "JACKETS";
			resetButtonsColor ();
			setButtonColor (CaptianJacketsButton);
			initializePanel (CaptianJacketsTab);
			tabIndex = 3;
			setDescription(2);
		}
	} 
	
	public void showBaitsTab()
	{
		if (tabIndex != 4) {
			Destroy (currentTab);
			marketTitle.text = "BAIT";
			resetButtonsColor ();
			setButtonColor (BaitsButton);
			initializePanel (BaitsTab);
			tabIndex = 4;
			setDescription(3);
		}
	} 

	public void showPulseGunTab()
	{
		if (tabIndex != 5) {
			Destroy (currentTab);
			marketTitle.text = "SONIC PULSE";
			resetButtonsColor ();
			setButtonColor (PulseGunButton);
			initializePanel (PulseGunTab);
			tabIndex = 5;
			setDescription(4);
		}
	} 
	
	/// <summary>
	/// Values outside 0 to 4 leave the description unchanged.
	/// </summary>
	private void setDescription(int sel){ 
		if (sel == 0) {
			Description.text = "Gives you more chances to latch on to the bouy.";
		} else if (sel == 1) {
			Description.text = "Stronger line allows you to haul in a bigger catch.";
		} else if (sel == 2) {
			Description.text = "Move up the ranks & earn more per pound.";
		} else if (sel == 3) {
			Description.text = "Attract more crabs into your pot.";
		} else if (sel == 4) {
			Description.text = "Hit more sea life with a single tap.";
		}
	}
} 
