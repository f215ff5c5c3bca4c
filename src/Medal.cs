/*
 * Ranks medals from None at 0 to Gold at 3, so larger integers mean a higher medal.
 */
using UnityEngine;

public enum Medal { None = 0, Bronze = 1, Silver = 2, Gold = 3 }
