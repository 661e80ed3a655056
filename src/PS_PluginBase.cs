/*
 * Base for the plugin managers. Init stores one callback, replacing any earlier one, and OnInited
 * later calls it with the result if it is still set. IsAvaillable reports false unless a subclass
 * overrides it.
 */
using UnityEngine;

public class PS_PluginBase : MonoBehaviour
{
	public bool isDebugLog=false;


	public delegate void Callback_Initted (string log, bool isSucess);

	public event Callback_Initted m_Initted;
	public virtual void ClearAllCallBackes(){
		m_Initted = null;
	} 
	public virtual void Init (Callback_Initted Initted)
	{
		m_Initted = Initted;
	}
	public virtual bool IsAvaillable ()
	{
		return false;
	}
	public void OnInited (string log, bool isSucess)
	{
		if (m_Initted != null) {
			m_Initted (log, isSucess);
		}
	}
}
