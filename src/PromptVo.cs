/*
 * Holds the single prompt text that other code sets and reads.
 */
using UnityEngine;

public class PromptVo {


	private string _prompt;

	public string Prompt {
		get {
			return this._prompt;
		}
		set {
			_prompt = value;
		}
	}
}
