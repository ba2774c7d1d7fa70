/*
 * Difficulty levels numbered from 1, so the default value zero names no member.
 */
using UnityEngine;
//易难的枚举
public enum Difficulty
{
	Easy = 1,
	Normal = 2,
	Diffult = 3,
}
