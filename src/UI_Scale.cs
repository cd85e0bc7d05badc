/*
 * Rescales its GUITexture's pixel inset once in Awake by CommonData.m_vtScreenScale. For example,
 * a scale of (1.5, 1.25) turns (-40, -20, 80, 40) into (-60, -25, 120, 50).
 */
using UnityEngine;

public class UI_Scale : MonoBehaviour {
	void Awake() {
		guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x * CommonData.m_vtScreenScale.x,
                                         guiTexture.pixelInset.y * CommonData.m_vtScreenScale.y,
                                         guiTexture.pixelInset.width * CommonData.m_vtScreenScale.x,
                                         guiTexture.pixelInset.height * CommonData.m_vtScreenScale.y);
	}
}
