namespace InterestNet
{
    /// <summary>
    /// Module list at the top of the estimated payment screen. It is the module selection grid
    /// itself: the caller hooks the same events and fills it from PenaltySystemData.ModulesSelect,
    /// whose columns match the grid.
    /// </summary>
    public class EstimatedPayModuleSelectionCtrl : ModuleSelectionCtrl
    {
        public EstimatedPayModuleSelectionCtrl()
        {
            this.Name = "EstimatedPayModuleSelectionCtrl";
        }
    }
}
