/*
 * Four serializable enums with explicit numeric values choose lens flare style, tweak mode, HDR
 * bloom mode and screen blend mode.
 */
using System;

namespace UnityStandardAssets.ImageEffects
{
	[Serializable]
	public enum LensflareStyle34
	{
		Ghosting = 0,
		Anamorphic = 1,
		Combined = 2,
	}


	[Serializable]
	public enum TweakMode34
	{
		Basic = 0,
		Complex = 1,
	}

	[Serializable]
	public enum HDRBloomMode
	{
		Auto = 0,
		On = 1,
		Off = 2,
	}

	[Serializable]
	public enum BloomScreenBlendMode
	{
		Screen = 0,
		Add = 1,
	}
}
