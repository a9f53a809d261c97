/*
 * Fires the trigger on when the characters of keyPhrase are pressed as keys in order, counting how
 * many have matched so far.
 */
using UnityEngine;

public class KeyPhraseTypedTrigger : AbstractTrigger
{
	public string keyPhrase = "xxx";

	private int keyPhraseAlreadyTypedIndex;

	private void Update ()
	{
		if (Input.anyKeyDown) {
			string nextKey = GetNextKey ();
			if (Input.GetKeyDown (nextKey)) {
				keyPhraseAlreadyTypedIndex++;
			} else {
				// A wrong key resets the count, but a press of the first character restarts at 1,
				// so for "abc" typing "aabc" still fires.
				keyPhraseAlreadyTypedIndex = Input.GetKeyDown (keyPhrase [0] + "") ? 1 : 0;
			}
			if (keyPhraseAlreadyTypedIndex == keyPhrase.Length) {
				keyPhraseAlreadyTypedIndex = 0;
				SendTriggerOn ();
			}
		}
	}

	private string GetNextKey ()
	{
		return keyPhrase [keyPhraseAlreadyTypedIndex] + "";
	}
}
