/*
 * Names powerup kinds with Empty first, so the enum's default value 0 means no powerup.
 */
using UnityEngine;

public enum PowerupType { Empty, Eagle, Sloth, Shield, Cat, Magnet, Clothes, Coins, Doubler, FreeSpin, Skull}
