/*
 * A component with no fields or methods; putting it on an object adds no behaviour.
 */
using UnityEngine;

public class Txt_Help_gui : MonoBehaviour
{
}
