// Copies of sFPSWalker members not built (see README.md). Moved here unchanged from
// src/sFPSWalker.SpawnWindow.cs; src/unbuilt/ is not compiled.
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class sFPSWalker
{
	// Not built: an incomplete Boo generator: its enumerator has no MoveNext and nothing creates it
	[Serializable]
	internal sealed partial class PendingRoutineGenerator : GenericGenerator<WaitForSeconds>
	{
		public PendingRoutineGenerator(sFPSWalker self_)
		{
			this.self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new sFPSWalker.PendingRoutineGenerator.PendingRoutineEnumerator(this.self);
		}

		internal sFPSWalker self;

		[Serializable]
		internal sealed partial class PendingRoutineEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			public PendingRoutineEnumerator(sFPSWalker self_)
			{
				this.self = self_;
			}

			internal sFPSWalker self;
		}
	}
}
