/*
 * Time edit widget indices, hours 0 and minutes 1, with aliased range markers.
 */
namespace nsEditWidget
{
    public enum eTimeEditWidgetID
    {
        E_TIME_EDIT_FIRST_WIDGET = 0,

        E_TIME_EDIT_HOURS_WIDGET = E_TIME_EDIT_FIRST_WIDGET,
        E_TIME_EDIT_MINS_WIDGET,

        E_TIME_EDIT_LAST_WIDGET = E_TIME_EDIT_MINS_WIDGET,

        /// <summary>
        /// Equals 2, the widget count.
        /// </summary>
        E_MAX_TIME_EDIT_WIDGETS
    };
}
