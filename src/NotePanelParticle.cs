using UnityEngine;

/// <summary>
/// A particle on the note panel that lives m_fDeadTimer seconds: when the time has run out it hides
/// itself. GamePlay sets the time again on restart (_fDeadParticleTimer).
/// </summary>
public class NotePanelParticle : MonoBehaviour
{
	public float m_fDeadTimer;

	void Update()
	{
		if (m_fDeadTimer <= 0f)
			return;
		m_fDeadTimer -= Time.deltaTime;
		if (m_fDeadTimer <= 0f)
			gameObject.SetActiveRecursively(false);
	}
}
