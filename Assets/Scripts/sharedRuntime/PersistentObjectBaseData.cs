using System;

namespace sharedRuntime {
	// Saved data every game of the shared runtime keeps: the currency and the cross-promotion rewards.
	[Serializable]
	public class PersistentObjectBaseData {
		public int diamonds = 0;
		public bool[] crosspromotionRewards = new bool[3];
	}
}
