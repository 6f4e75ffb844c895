/*
 * Immutable year-and-month value that orders by year and then by month, is equal when both fields
 * match, and formats through the first day of that month.
 */
using System;

namespace Domain.Common
{
    public sealed class Month : IComparable<Month>, IEquatable<Month>, IFormattable
    {
        public Month(DateTime date)
        {
            Year = date.Year;
            Value = date.Month;
        }

        public Month(DateTimeOffset date)
        {
            Year = date.Year;
            Value = date.Month;
        }

        /// <summary>
        /// The month is not range-checked here; a value outside 1 to 12 is accepted and only fails
        /// in ToString, where the DateTime constructor throws.
        /// </summary>
        public Month(int year, int month)
        {
            Year = year;
            Value = month;
        }

        public int Value
        {
            get;
        }

        public int Year
        {
            get;
        }

        /// <summary>
        /// A null other sorts before this instance. Years are compared first, so 2023/12 against
        /// 2024/1 returns a negative result even though 12 is greater than 1.
        /// </summary>
        public int CompareTo(Month other)
        {
            if (other == null) return 1;

            int yearComparison = Year.CompareTo(other.Year);

            return yearComparison == 0
                ? Value.CompareTo(other.Value)
                : yearComparison;
        }

        public bool Equals(Month other)
        {
            return ReferenceEquals(this, other) ||
                   other != null && Year == other.Year && Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            var month = obj as Month;

            return month != null && Equals(month);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode() ^ Year.GetHashCode();
        }

        /// <summary>
        /// Formatting uses day 1 of the month, so "MMMM yyyy" gives the month name and year, and
        /// any day specifier always shows 1.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            var date = new DateTime(Year, Value, 1);

            return date.ToString(format, formatProvider);
        }
    }
}
