/*
 * Four modes for carrying movement into a jump; None is zero.
 */
using UnityEngine;

public enum MovementTransferOnJump
{
	None = 0,
	InitTransfer,
	PermaTransfer,
	PermaLocked
}
