// Stand-in for the HWP control's automation types (HWPCONTROLLib), part of the AxHwpCtrl stand-in: actions and
// parameter sets are accepted; a set keeps the items put in it and gives them back; an action runs what the control
// handed it (AllReplace), nothing else happens.
using System.Collections.Generic;

namespace HWPCONTROLLib
{
    public class DHwpAction
    {
        private readonly System.Action<DHwpParameterSet> run;

        public DHwpAction(System.Action<DHwpParameterSet> run = null)
        {
            this.run = run;
        }

        public object CreateSet()
        {
            return new DHwpParameterSet();
        }

        public bool GetDefault(object parameterset)
        {
            return true;
        }

        public bool Execute(object parameterset)
        {
            run?.Invoke(parameterset as DHwpParameterSet);
            return true;
        }
    }

    public class DHwpParameterSet
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        public void SetItem(string itemid, object value)
        {
            items[itemid] = value;
        }

        public object Item(string itemid)
        {
            object v;
            return items.TryGetValue(itemid, out v) ? v : null;
        }

        public bool ItemExist(string itemid)
        {
            return items.ContainsKey(itemid);
        }

        public object CreateItemSet(string itemid, string setid)
        {
            DHwpParameterSet set = new DHwpParameterSet();
            items[itemid] = set;
            return set;
        }
    }

    /// <summary>A control of the document (the stand-in's documents have none).</summary>
    public class DHwpCtrlCode
    {
        public string ctrlid => "";

        public object Next => null;

        public object Properties => new DHwpParameterSet();

        public object GetAnchorPos(int type)
        {
            return new DHwpParameterSet();
        }
    }

    public enum AllReplaceDirection
    {
        alr_DocSpreadAll = 2
    }
}
