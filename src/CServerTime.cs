/*
 * Static holders for year, month and day, all starting at 0.
 */
using UnityEngine;


public static class CServerTime
{
    static public int g_iYear = 0;
    static public int g_iMonth = 0;
    static public int g_iDay = 0;
}
