/*
 * Options panel that shows the current Settings in its sliders and toggles and writes them back on
 * Apply. After writing, it saves and reapplies audio and graphics. The panel is hidden at Start,
 * and ShowOptions refreshes the controls each time it opens.
 */
using UnityEngine;

public class Options : MonoBehaviour
	{
		public GameObject view;
		
		public UISlider musicSlider;
		public UISlider soundSlider;
		public UISlider masterVolumeSlider;
		
		public UIStateToggleBtn fullscreenToggle;
        public UIStateToggleBtn gameCursorToggle;

		// Use this for initialization
		void Start () {
			HideOptions();
		}
	
		public void ShowOptions()
		{
			view.SetActiveRecursively(true);
	        AudioMMManager.GetInstance().showBoard.Play();
			masterVolumeSlider.Value = Settings.Instance.MasterVolume;
			musicSlider.Value = Settings.Instance.MusicVolume;
			soundSlider.Value = Settings.Instance.SoundVolume;
			// Toggle state 1 means on and 0 means off; ApplyButtonClicked reads them back the same
			// way.
			fullscreenToggle.SetToggleState(Settings.Instance.Fullscreen?1:0);
            gameCursorToggle.SetToggleState(Settings.Instance.GameCursor?1:0);
		}
	
		private void HideOptions()
		{
			view.SetActiveRecursively(false);
		}
	
		public void ApplyButtonClicked()
		{
			Settings.Instance.MasterVolume = masterVolumeSlider.Value;
			Settings.Instance.MusicVolume = musicSlider.Value;
			Settings.Instance.SoundVolume = soundSlider.Value;
			Settings.Instance.Fullscreen = fullscreenToggle.StateNum==1;
            Settings.Instance.GameCursor = gameCursorToggle.StateNum == 1;
			
			// The values are already in Settings before the managers reapply; GraphicsSettingsNew
			// reads Fullscreen from there.
			Settings.Instance.Save();
	        AudioMMManager.GetInstance().ApplySettings();
			GraphicsSettingsNew.GetInstance().ApplySettings();
		}
	
		public void BackButtonClicked()
		{
			HideOptions();
		}

        public void CursorToggle()
        {
            // Applies the cursor choice at once without saving; only Apply persists it.
            Settings.Instance.GameCursor = gameCursorToggle.StateNum == 1;
            CursorManager.Instance.ShowCursor();
        }
	}
