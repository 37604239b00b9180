/*
 * Seed variants indexed from 0 for BASIC to 39 for SHORTHAIR, forty values in all; inserting a
 * member shifts every later value.
 */
using UnityEngine;

public enum SEEDS : int
{
    BASIC = 0,
    CAP,
    PEDORA,
    COWBOY,
    SMILE,
    SUNGLASS,
    MUSTACHE,
    MARILYN,
    IDOL,
    CAT,
    CHICKEN,
    RACOON,
    TRUMP,
    KIM,
    DIZZY,
    DRACULA,
    GOLDEN,
    HEARTEYES,
    LEAF,
    BIGLIP,
    CHARLOTTE,
    PIG,
    RUDOLP,
    SNAKE,
    WEAK,
    PINKY,
    VIOLET,
    SLEEPY,
    LION,
    BEAR,
    DUCK,
    OWL,
    NERDY,
    FLOWER,
    PARTY,
    ARTIST,
    PANDA,
    AVOTAR,
    MUMMY,
    SHORTHAIR
}
