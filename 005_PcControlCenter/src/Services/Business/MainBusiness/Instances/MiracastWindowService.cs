/*
 * Keeps an in-memory list of MiracastWindowModel entries plus a set of excluded window positions.
 * GetAllWindow hands back the live collection itself, so callers see later adds and clears.
 */
using PcControlCenter.Models.MiracastModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PcControlCenter.Services.Business.MainBusiness.Instances
{
    public class MiracastWindowService : IMiracastWindowService
    {
        public HashSet<int> ExcludeWindowPositionSet { get => _excludeWindowPositionSet; }
        private ObservableCollection<MiracastWindowModel> _miracastWindowModels { get; }
        /// <summary>
        /// ExcludeWindowPositionSet returns this same instance, so callers add and remove positions
        /// on it directly.
        /// </summary>
        private HashSet<int> _excludeWindowPositionSet = new HashSet<int>();
        public MiracastWindowService()
        {
            _miracastWindowModels = new ObservableCollection<MiracastWindowModel>();
        }

        public void AddWindow(MiracastWindowModel miracastWindowModel)
        {
            _miracastWindowModels.Add(miracastWindowModel);
        }

        public void SetAllWindow(IEnumerable<MiracastWindowModel> miracastWindowModels)
        {
            _miracastWindowModels.Clear();
            // Cleared, then filled one item at a time, so observers get a reset followed by one
            // add notification per item.
            miracastWindowModels.ToList().ForEach(miracastWindowModel => _miracastWindowModels.Add(miracastWindowModel));
        }

        public IEnumerable<MiracastWindowModel> GetAllWindow()
        {
            return _miracastWindowModels;
        }

        public void ClearWindow()
        {
            _miracastWindowModels.Clear();
        }
    }
}
