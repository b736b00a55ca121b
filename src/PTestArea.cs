using UnityEngine;

/// <summary>
/// Empty panel type. All its behaviour comes from GuiALRORIO&lt;PTestArea&gt;.
/// </summary>
public class PTestArea : GuiALRORIO<PTestArea>

{

}
