/*
 * Button type adding nothing beyond UI_Button_Base.
 */
using UnityEngine;

public class UI_Button_Video : UI_Button_Base 
{
}
