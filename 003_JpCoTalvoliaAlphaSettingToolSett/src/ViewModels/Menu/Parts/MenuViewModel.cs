/*
 * Concrete menu view model that adds nothing to the relay behavior of its base.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Menu.Parts
{
    internal class MenuViewModel : BaseMenuViewModel
    {
        internal MenuViewModel() : base() { }
    }
}
