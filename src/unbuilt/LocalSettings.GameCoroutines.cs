// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.GameCoroutines.cs; src/unbuilt/ is not compiled.


public partial class LocalSettings
{
	// Not built: incomplete generator: a field and a constructor, no enumerator anywhere, so its body is unknown and it has no caller
	[System.Serializable]
	internal sealed partial class fm : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal LocalSettings wh;
		
		public fm(LocalSettings self_)
		{
			wh = self_;
		}
	}
}
