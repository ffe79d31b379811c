/*
 * Date edit widget indices 0 to 2, where FIRST and LAST are aliases of DAY and YEAR.
 */
namespace nsEditWidget
{
    public enum eDateEditWidgetID
    {
        E_DATE_EDIT_FIRST_WIDGET = 0,

        E_DATE_EDIT_DAY_WIDGET = E_DATE_EDIT_FIRST_WIDGET,
        E_DATE_EDIT_MONTH_WIDGET,
        E_DATE_EDIT_YEAR_WIDGET,

        E_DATE_EDIT_LAST_WIDGET = E_DATE_EDIT_YEAR_WIDGET,

        /// <summary>
        /// Follows YEAR, so it equals 3, the widget count.
        /// </summary>
        E_MAX_DATE_EDIT_WIDGETS
    };
}
