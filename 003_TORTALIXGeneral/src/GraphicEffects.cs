/*
 * Flags enum: None is zero, Glow is one bit for combining.
 */
using System;

namespace TORTALIX.General
{
	[Flags]
	public enum GraphicEffects
	{
		None = 0x00000000,
		Glow = 0x00000001,
	}
}
