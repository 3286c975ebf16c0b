/*
 * Serializable pairing of a tk2d sprite collection with an array of indexes.
 */
using System;

[Serializable]
public struct SpritePreset
{
	public tk2dSpriteCollectionData collection;

	public int[] indexes;
}
