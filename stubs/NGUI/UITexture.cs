// Stand-in for NGUI's UITexture (NGUI is not in the first commit): a widget showing one texture through its
// material; its state (material, mainTexture, colour) is UIWidget's.
public class UITexture : UIWidget { }
