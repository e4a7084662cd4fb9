/*
 * Two unsafe classes each hold a raw pointer to a StudioOpc.IStudioOpcClientCallBacks. One starts
 * null and is set later, the other is set in its constructor, and either can be replaced through
 * its setter.
 */
using System.Windows.Forms;

using Xi.Common.Support.Text;

using XiAPI;

using StudioOpcManaged;

public unsafe class CCallBack : ICallBack
{
    private StudioOpc.IStudioOpcClientCallBacks* m_pCallBack;

    public CCallBack()
    {
        m_pCallBack = (StudioOpc.IStudioOpcClientCallBacks*)0;
    }

    public void SetCallBacks(StudioOpc.IStudioOpcClientCallBacks* pCallBack)
    {
        m_pCallBack = pCallBack;
    }
}    // class CCallBack
internal unsafe class CStudioManagedCallBacks : IStudioOpcClientCallBacks
{
    private StudioOpc.IStudioOpcClientCallBacks* m_pCallBacks;

    public CStudioManagedCallBacks(StudioOpc.IStudioOpcClientCallBacks* pCallBacks)
    {
        m_pCallBacks = pCallBacks;
    }	// CStudioManagedCallbacks

	/// <summary>
	/// Overwrites the pointer taken in the constructor, so later uses see the new target.
	/// </summary>
	public void SetCallBack(StudioOpc.IStudioOpcClientCallBacks* pCallBacks)
	{
		m_pCallBacks = pCallBacks;
	}
};
