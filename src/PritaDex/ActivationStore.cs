using UnityEngine;

namespace PritaDex {
	/// <summary>
	/// The saved activation state of the app: false until an activation succeeds through
	/// ActivationController, which is the only writer.
	/// </summary>
	public class ActivationStore {
		const string kActivatedKey = "PritaDexActivated";

		private static ActivationStore _instance = null;

		public static ActivationStore Instance {
			get {
				if (_instance == null) {
					_instance = new ActivationStore();
				}
				return _instance;
			}
		}

		private ActivationStore() {
		}

		/// <summary>
		/// Read from PlayerPrefs on every access, so it always answers for the saved state.
		/// </summary>
		public bool isActivated {
			get {
				return PlayerPrefs.GetInt(kActivatedKey, 0) == 1;
			}
			internal set {
				PlayerPrefs.SetInt(kActivatedKey, value ? 1 : 0);
			}
		}
	}
}
