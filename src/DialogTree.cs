using System.Collections.Generic;

/// <summary>
/// One conversation of a Dialog: its frames, and the frame it opens on. Frame ids are indices
/// into frames.
/// </summary>
[System.Serializable]
public class DialogTree
{
    public int id = -1;
    public int startingFrameId = 0;
    public List<DialogFrame> frames = new List<DialogFrame>();
}
