/*
 * These are flags, so modifiers combine: Control together with Alt is 5.
 */
using System;

namespace Service.Contracts.Data
{
    [Flags]
    public enum ModifierKey
    {
        None = 0,
        Control = 1,
        Shift = 2,
        Alt = 4
    }
}
