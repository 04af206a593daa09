/*
 * UI callbacks for an about screen: two toggles copy their on state into shared CentralVariables
 * flags and save them at once, and a third method opens an external page picked by a string key.
 */
using UnityEngine;
using UnityEngine.UI;

public class AboutMenuScript : MonoBehaviour
{
		public Toggle musicToggle;
		public Toggle soundsToggle;

		public void toggleMusic ()
		{

				if (musicToggle.isOn) {

						CentralVariables.playMusic = true;


				} else if (!musicToggle.isOn) {

						CentralVariables.playMusic = false;


				}

				// Each change is written out at once rather than batched.
				CentralVariables.SaveToFile ();
		}

		public void toggleSounds ()
		{

				if (soundsToggle.isOn) {

						CentralVariables.playSounds = true;

				} else if (!soundsToggle.isOn) {

						CentralVariables.playSounds = false;


				}

                CentralVariables.SaveToFile();
		}

		public void openURLS (string urlType)
		{

				// Matching is exact and case-sensitive, and a key other than these five opens
				// nothing.
				if (urlType == "rate") {

                        // The store link is built from CentralConstants.BUNDLE_ID, so it follows
                        // that value.
                        Application.OpenURL("https://play.google.com/store/apps/details?id=" +
                                            CentralConstants.BUNDLE_ID);

				} else if (urlType == "email") {

						Application.OpenURL ("mailto:support@studio.example");


				} else if (urlType == "like") {

						Application.OpenURL ("http://facebook.com/000000000000000");

				} else if (urlType == "terms") {

						Application.OpenURL ("http://studio.example/site/page/2");

				} else if (urlType == "privacy") {

						Application.OpenURL ("http://studio.example/site/page/3");

				
				}
		}
}
