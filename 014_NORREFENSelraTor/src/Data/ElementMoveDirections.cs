/*
 * Gives the two element move directions opposite signed unit values, so either can serve as a
 * one-step offset.
 */
namespace NORREFEN.SelraTor.Data;

public enum ElementMoveDirections
{
    Down = -1,
    Up = 1
}
