using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace VirtualSix
{
    /// <summary>
    /// INotifyPropertyChanged interface data & functions.
    /// </summary>
    public static class INotifyPropertyChangedExtensions
    {
        /// <summary>
        /// Returns a property's name as a string.
        /// EXCEPTION - could break code AFTER obfuscation!
        /// </summary>
        ///
        /// <param name="this">The property to stringifiy.</param>
        public static string ToPropertyName<T>(this Expression<Func<T>> @this)
        {
            var returnStr = string.Empty;

            if (@this != null)
            {
                MemberExpression expression = @this.Body as MemberExpression;
                // if it's a member expression, as in () => objSomething.Member
                if (expression != null)
                {
                    returnStr = expression.Member.Name;
                }
            }

            return returnStr;
        }
    }
    // END Class:: NOTIFYPROPERTYCHANGEDEXTENSIONS
}
// END Namespace:: VirtualSix
