/*
 * Whether a message requires a listener, with 0 meaning it does not.
 */
using UnityEngine;

public enum MessengerMode : int
{
    DONT_REQUIRE_LISTENER = 0,
    REQUIRE_LISTENER
}
