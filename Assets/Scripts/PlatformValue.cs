using UnityEngine;
using System;

// A value that differs per store.
[Serializable]
public class PlatformValue {
	public string googlePlay, iTunes;
	public string getPlatformValue => Application.platform == RuntimePlatform.IPhonePlayer ? iTunes : googlePlay;
}
