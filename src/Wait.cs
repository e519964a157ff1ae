/*
 * Shared WaitForSeconds objects that coroutines can yield instead of creating a new one each time.
 * The names give the seconds: S_ marks whole seconds and SP_ a fraction, so SP_2_5 is 0.25 s and
 * SP_04 is 0.04 s.
 */
using UnityEngine;

public class Wait
{
    public static WaitForSeconds S_5 = new WaitForSeconds(5);
    public static WaitForSeconds SP_4 = new WaitForSeconds(.4f);
    public static WaitForSeconds SP_5 = new WaitForSeconds(.5f);
    public static WaitForSeconds SP_1 = new WaitForSeconds(.1f);
    public static WaitForSeconds SP_2 = new WaitForSeconds(.2f);
    public static WaitForSeconds SP_3 = new WaitForSeconds(.3f);
    public static WaitForSeconds SP_2_5 = new WaitForSeconds(.25f);
    public static WaitForSeconds S_1 = new WaitForSeconds(1);
    public static WaitForSeconds S_2 = new WaitForSeconds(2);
    public static WaitForSeconds S_4 = new WaitForSeconds(4);
    public static WaitForSeconds SP_01 = new WaitForSeconds(.01f);
    public static WaitForSeconds SP_04 = new WaitForSeconds(.04f);
    public static WaitForSeconds SP_05 = new WaitForSeconds(.05f);
    public static WaitForSeconds SP_06 = new WaitForSeconds(.06f);
}
