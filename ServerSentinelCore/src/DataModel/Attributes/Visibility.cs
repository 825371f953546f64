namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    /// Where a class or a property is shown (see <see cref="VisibilityAttribute"/>).
    /// The other spellings used by the libraries are aliases of the same values.
    /// </summary>
    public enum Visibility
    {
        Always = 0,
        None = 1,
        Expert = 2,
        ListViewOnly = 3,
        ConditionOnly = 4,

        Normal = Always,
        Permanent = Always,
        Chart = Always,
        Hide = None,
        Hidden = None,
        HideEverywhere = None,
        Invisible = None,
        Never = None,
        NeverVisible = None,
        NotVisible = None,
        PropertyEditorOnly = None,
        DesignOnly = None,
        Protected = None,
        ShowInDetailsViewAndHideFromSensorEdit = ListViewOnly,
        VisibleNoEdit = ListViewOnly,
    }
}
