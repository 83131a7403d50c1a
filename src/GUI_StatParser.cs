/*
 * Adds nothing to HintParser; GUI_StatController uses it to write statistics cells.
 */
using UnityEngine;

public class GUI_StatParser : HintParser {


}
