/*
 * Locales numbered from 0; MAX_LOCALE equals their count, 5.
 */
using UnityEngine;

public enum LocaleType : int
{
    EN = 0,
    SE,
    DK,
    NO,
    DE,
    MAX_LOCALE
}
