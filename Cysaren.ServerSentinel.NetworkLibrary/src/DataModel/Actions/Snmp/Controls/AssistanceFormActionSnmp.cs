/*
 * Drives a step-by-step SNMP action form. It lazily creates its step objects and puts them into an
 * ordered step array, adding the version step only when IsThirdVersion is set. The OID overview
 * step is rebuilt whenever the config step reports changed settings, or the version step does in
 * third-version mode. Reading the overview clears both change flags. On closing, CopyList runs on
 * the OID value step, then Closing runs on each step in order.
 */
using System.Windows.Forms;
using Cysaren.Utils.Forms;
using Cysaren.ServerSentinel.NetworkLibrary.Actions;
using Cysaren.DataModel.Actions;

namespace Cysaren.DataModel.Actions.Snmp.Controls
{
  public partial class AssistanceFormActionSnmp : AssistanceForm
  {
    private bool m_IsThirdVersion;
    public bool IsThirdVersion
    {
      get
      {
        return m_IsThirdVersion;
      }
      set
      {
        m_IsThirdVersion = value;
        // Setting the flag rebuilds the step array at once, so the sequence follows the new mode.
        AdaptAssistanceSteps();
      }
    }
    private AssistanceStepActionSnmpOidValue m_OidValue;
    public AssistanceStepActionSnmpOidValue OidValue
    {
      get
      {
        if (m_OidValue == null)
        {
          m_OidValue = new AssistanceStepActionSnmpOidValue(this);
        }
        return m_OidValue; 
      }
      set
      {
        m_OidValue = value;
      }
    }
    private AssistanceStepActionSnmpOidOverview m_OidOverview;
    public AssistanceStepActionSnmpOidOverview OidOverview
    {
      get
      {
        // With IsThirdVersion false, a change in the version step alone causes no rebuild.
        if (m_OidOverview == null || SnmpConfig.SettingsChanged || (IsThirdVersion && SnmpVersion.SettingsChanged))
        {
          m_OidOverview = new AssistanceStepActionSnmpOidOverview(this);
        }
        // Both flags are reset on every read, even without a rebuild, so only the first read after
        // a change acts on it.
        SnmpConfig.SettingsChanged = false;
        SnmpVersion.SettingsChanged = false;
        return m_OidOverview;
      }
      set
      {
        m_OidOverview = value;
      }
    }
    /// <summary>
    /// Returns the current overview without the rebuild and flag reset done by OidOverview, and may
    /// be null.
    /// </summary>
    internal AssistanceStepActionSnmpOidOverview OidOverviewCopy
    {
      get
      {
        return m_OidOverview;
      }
    }
    private AssistanceStepActionSnmpConfig m_SnmpConfig;
    public AssistanceStepActionSnmpConfig SnmpConfig
    {
      get
      {
        if (m_SnmpConfig == null)
        {
          m_SnmpConfig = new AssistanceStepActionSnmpConfig(this);
        }
        return m_SnmpConfig;
      }
      set
      {
        m_SnmpConfig = value;
      }
    }
    private ActionSnmp m_ActionSnmp;
    public ActionSnmp ActionSnmp
    {
      get
      {
        if (m_ActionSnmp == null)
        {
          m_ActionSnmp = new ActionSnmp();
        }
        return m_ActionSnmp;
      }
      set
      {
        m_ActionSnmp = value;
      }
    }

    private AssistanceStepActionSnmpVersionConfig m_SnmpVersion;
    public AssistanceStepActionSnmpVersionConfig SnmpVersion
    {
      get
      {
        if(m_SnmpVersion == null)
        {
          m_SnmpVersion = new AssistanceStepActionSnmpVersionConfig(this);
        }
        return m_SnmpVersion;
      }
      set
      {
        m_SnmpVersion = value;
      }
    }

    private Cysaren.Utils.Forms.AssistanceStep[] GetStepSnmp()
    {
      // Building this array reads OidOverview, so it may rebuild the overview and clears both
      // change flags.
      return new AssistanceStep[] { SnmpConfig, OidOverview, OidValue, 
                                  new actioncontrols.AssistanceStepOperationDontSaveNameDescription()};
    }
    private Cysaren.Utils.Forms.AssistanceStep[] GetStepSnmpVersion()
    {
      return new AssistanceStep[]
      {
        SnmpConfig,
        SnmpVersion,
        OidOverview,
        OidValue,
        new actioncontrols.AssistanceStepOperationDontSaveNameDescription()
      };
    }

    /// <summary>
    /// Stays null until IsThirdVersion is set or AssistanceSteps is first read.
    /// </summary>
    private AssistanceStep[] m_AssistanceSteps;

    public void AdaptAssistanceSteps()
    {
      if (IsThirdVersion)
      {
        m_AssistanceSteps = GetStepSnmpVersion();
      }
      else
      {
        m_AssistanceSteps = GetStepSnmp();
      }
    }

    public override AssistanceStep[] AssistanceSteps
    {
      get
      {
        if (m_AssistanceSteps == null)
        {
          // If IsThirdVersion was never assigned, this five-step sequence with the version step is
          // used, even though the flag reads false.
          m_AssistanceSteps = GetStepSnmpVersion();
        }
        return m_AssistanceSteps;
      }
    }

    public AssistanceFormActionSnmp() : base()
    {
      InitializeComponent();
    }
    public AssistanceFormActionSnmp(ActionSnmp pAction)
      : this()
    {
      ActionSnmp = pAction;
    }
 
    public void SuppressClickEvent(bool pSuppress)
    {
      // Only affects an existing overview and never creates one.
      if (m_OidOverview != null)
        m_OidOverview.SuppressClickEvent = pSuppress;
    }

    private void OnAssistanceFormActionSnmpClosing(object pSender, FormClosingEventArgs pArgs)
    {
      OidValue.CopyList();
      // The loop covers whatever sequence is current, building the default one if none exists yet.
      for (int i = 0; i < AssistanceSteps.Length; i++)
      {
        AssistanceSteps[i].Closing();
      }
    }
  }
}
