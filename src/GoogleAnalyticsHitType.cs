/*
 * Lists Google Analytics hit types with explicit values from 0 through 7.
 */
using UnityEngine;

public enum GoogleAnalyticsHitType
{
    PAGEVIEW = 0,
    APPVIEW = 1,
    EVENT = 2,
    TRANSACTION = 3,
    ITEM = 4,
    SOCIAL = 5,
    EXCEPTION = 6,
    TIMING = 7,
}
