using System;

namespace Spine {
	/// <summary>Determines how a bone inherits world transforms from parent bones.</summary>
	[Flags]
	public enum TransformMode {
		Normal = 0,
		/// <summary>
		/// Values share bits: 7 = 1|2|4 and 6 = 2|4, so HasFlag(NoScale) is also true for
		/// NoScaleOrReflection and OnlyTranslation.
		/// </summary>
		OnlyTranslation = 7,
		NoRotationOrReflection = 1,
		/// <summary>No scaling or shearing is inherited from parent bones.</summary>
		NoScale = 2,
		/// <summary>No scaling or shearing is inherited from parent bones, and reflection is ignored.</summary>
		NoScaleOrReflection = 6,
	}
}
