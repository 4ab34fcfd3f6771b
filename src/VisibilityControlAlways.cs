using UnityEngine;

[AddComponentMenu("Vectrosity/VisibilityControlAlways")]
public class VisibilityControlAlways : MonoBehaviour {
	RefInt m_objectNumber;
	VectorLine m_vectorLine;
	bool m_destroyed;

	public RefInt objectNumber {
		get { return m_objectNumber; }
	}
	
	// An OnBecameVisible/OnBecameInvisible script is just like VisibilityControlStatic, except it doesn't have a VectorLine as a public variable
	public void Setup (VectorLine line) {
		VectorManager.VisibilitySetup (transform, line, out m_objectNumber);
		VectorManager.DrawArrayLine2 (m_objectNumber.i);
		m_vectorLine = line;
	}
	
    void OnDestroy() {
		// This flag makes teardown run once, so the visibility entry is not removed and the line
		// not destroyed a second time.
		if (m_destroyed) return;
		m_destroyed = true;
		VectorManager.VisibilityRemove(m_objectNumber.i);
		VectorLine.Destroy(ref m_vectorLine);
    }
}
