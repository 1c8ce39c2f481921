namespace InterestNet
{
    /// <summary>
    /// Module list at the top of the penalty screens (failure to file/pay, failure to deposit,
    /// accuracy related). It is the module selection grid itself: the callers hook the same
    /// events and fill it from PenaltySystemData.ModulesSelect, whose columns match the grid.
    /// </summary>
    public class PenaltyModuleSelectionCtrl : ModuleSelectionCtrl
    {
        public PenaltyModuleSelectionCtrl()
        {
            this.Name = "PenaltyModuleSelectionCtrl";
        }
    }
}
