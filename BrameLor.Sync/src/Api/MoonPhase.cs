/*
 * Three moon phases, Full, Half and New, numbered from zero.
 */
using System;

namespace BrameLor.Sync.Api;

public enum MoonPhase
{
    Full = 0,
    Half = 1,
    New = 2
}
