/*
 * Cinematics step that shows the subtitle for its localization key while active and clears it on
 * deactivation.
 */
using UnityEngine;

public class ChangeSubtitles : AbstractCinematicsEvent {

	public string subtitlesKey= string.Empty;
	
	protected override void OnActiveMe (ICinematicsContext context)
	{
		context.Subtitles = subtitlesKey;
	}

	protected override void OnDeactiveMe (ICinematicsContext context)
	{
		context.Subtitles = string.Empty;
	}
}
