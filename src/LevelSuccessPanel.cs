/*
 * Fills a level-end summary panel when the scene starts. Each crab type's share of the pot is
 * shown, along with any bonus percentages, and the pot plus its bonuses is added to the saved coin
 * balance. Labels and values are gathered into two matching lists, then copied in order onto the
 * panel's label and value rows.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSuccessPanel : MonoBehaviour {
	/// <summary>
	/// Row labels, paired by number with the value fields below; Start lists them in order so that
	/// row i uses TextN_text and TextN_value where N is i+1.
	/// </summary>
	public Text Text1_text;
	public Text Text2_text;
	public Text Text3_text;
	public Text Text4_text;
	public Text Text5_text;
	public Text Text6_text;
	public Text Text1_value;
	public Text Text2_value;
	public Text Text3_value;
	public Text Text4_value;
	public Text Text5_value;
	public Text Text6_value;

    public Text potValue;
    public Text balanceValue;

	/// <summary>
	/// Scene text rows, in the same order as the matching message and value lists below.
	/// </summary>
	private ArrayList textfields_texts = new ArrayList();
	private ArrayList textfields_values = new ArrayList();
	/// <summary>
	/// Labels and values are always added together, so index i in each list refers to the same row.
	/// </summary>
	private ArrayList messagesToDisplay = new ArrayList();
	private ArrayList valuesToDisplay = new ArrayList();

	void Start() {
        CentralVariables.gameSuccess = true;
		textfields_texts.Add (Text1_text);
		textfields_texts.Add (Text2_text);
		textfields_texts.Add (Text3_text);
		textfields_texts.Add (Text4_text);
		textfields_texts.Add (Text5_text);
		textfields_texts.Add (Text6_text);

		textfields_values.Add (Text1_value);
		textfields_values.Add (Text2_value);
		textfields_values.Add (Text3_value);
		textfields_values.Add (Text4_value);
		textfields_values.Add (Text5_value);
		textfields_values.Add (Text6_value);

		// Combined value of all five crab types, used to split the pot in proportion.
		float total = CentralVariables.goldCrabValue + CentralVariables.blueCrabValue + CentralVariables.redCrabValue + CentralVariables.bairdiCrabValue + CentralVariables.snowCrabValue;

		//Gold crab value should be displayed first
		int crabValueInt = Mathf.RoundToInt(CentralVariables.goldCrabValue / total * CentralVariables.potValue);
		string temp_text = string.Empty;
		string temp_textForValue = string.Empty;
		// Crab types whose rounded share is zero get no row, so later rows move up.
		if (crabValueInt>0) {
			temp_text = "Gold King Crabs Value";
			// "{0:#,###0}" adds thousands separators and keeps at least one digit, so 1234 becomes
			// "1,234" and 0 becomes "0".
			temp_textForValue = "$" + string.Format("{0:#,###0}",crabValueInt);
			valuesToDisplay.Add(temp_textForValue);
			messagesToDisplay.Add (temp_text);
		}
		crabValueInt = Mathf.RoundToInt(CentralVariables.blueCrabValue / total * CentralVariables.potValue);
		temp_text = string.Empty;
		temp_textForValue = string.Empty;
		if (crabValueInt>0) {
			temp_text = "Blue King Crabs Value";
			temp_textForValue = "$" + string.Format("{0:#,###0}",crabValueInt);
			valuesToDisplay.Add(temp_textForValue);
			messagesToDisplay.Add (temp_text);
		}
		crabValueInt = Mathf.RoundToInt(CentralVariables.redCrabValue / total * CentralVariables.potValue);
		temp_text = string.Empty;
		temp_textForValue = string.Empty;
		if (crabValueInt>0) {
			temp_text = "Red King Crabs Value";
			temp_textForValue = "$" + string.Format("{0:#,###0}",crabValueInt);
			valuesToDisplay.Add(temp_textForValue);
			messagesToDisplay.Add (temp_text);
		}
		crabValueInt = Mathf.RoundToInt(CentralVariables.bairdiCrabValue / total * CentralVariables.potValue);
		temp_text = string.Empty;
		temp_textForValue = string.Empty;
		if (crabValueInt>0) {
			temp_text = "Bairdi Crabs Value";
			temp_textForValue = "$" + string.Format("{0:#,###0}",crabValueInt);			
			valuesToDisplay.Add(temp_textForValue);
			messagesToDisplay.Add (temp_text);
		}
		crabValueInt = Mathf.RoundToInt(CentralVariables.snowCrabValue / total * CentralVariables.potValue);
		temp_text = string.Empty;
		temp_textForValue = string.Empty;
		if (crabValueInt>0) {
			temp_text = "Snow Crabs Value";
			temp_textForValue = "$" + string.Format("{0:#,###0}",crabValueInt);			
			valuesToDisplay.Add(temp_textForValue);
			messagesToDisplay.Add (temp_text);
		}

		float jacketBonus = 0;
		if (CentralVariables.jacketBonusPercentage > 0) {
            // The bonus amount is counted toward the payout, but the row shows only the
            // percentage.
            jacketBonus = Mathf.RoundToInt(CentralVariables.potValue * CentralVariables.jacketBonusPercentage / 100);
			temp_text = "Jacket Bonus";
			temp_textForValue = CentralVariables.jacketBonusPercentage + "%";
			valuesToDisplay.Add(temp_textForValue);
			messagesToDisplay.Add (temp_text);
		}

		float baitBonus = 0;
		if (CentralVariables.baitBonusPercentage > 0) {
            baitBonus = Mathf.RoundToInt(CentralVariables.potValue * CentralVariables.baitBonusPercentage / 100);
			temp_text = "Bait Bonus";
			temp_textForValue = CentralVariables.baitBonusPercentage + "%";
			valuesToDisplay.Add(temp_textForValue);
			messagesToDisplay.Add (temp_text);
		}

		float perfectThrowBonus = 0;
		if (CentralVariables.isPerfectThrow) {
            // A perfect throw adds half the pot.
            perfectThrowBonus = Mathf.RoundToInt(CentralVariables.potValue * 0.5f);
			temp_text = "Fire Hook Bonus";
			temp_textForValue = "50%";
			valuesToDisplay.Add(temp_textForValue);
			messagesToDisplay.Add (temp_text);
		}
        // The payout is the pot plus every bonus that applied.
        int totalValue = Mathf.RoundToInt(CentralVariables.potValue + jacketBonus + baitBonus + perfectThrowBonus);
        CentralVariables.coinsValue += totalValue;
        // Saved after the balance grows, so the stored coins include this level's payout.
        CentralVariables.SaveToFile ();
        potValue.text = "$" + string.Format("{0:#,###0}", totalValue);
        balanceValue.text = "$" + string.Format("{0:#,###0}", CentralVariables.coinsValue);
		SetTexts();
	}
	void SetTexts() {
		// Rows are filled in the order they were added, which is crab shares first and then
		// bonuses.
		for (int i = 0; i < messagesToDisplay.Count; i++) {
			((Text)textfields_texts[i]).text = (string)messagesToDisplay[i];
			((Text)textfields_values[i]).text = (string)valuesToDisplay[i];
		}
	}
}
