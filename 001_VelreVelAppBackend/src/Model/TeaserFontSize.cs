/*
 * The explicit values rise by 2 from 12 to 22, so (int)TeaserFontSize.Medium is 16.
 */
using VelreVel.AppBackend.Api;
using System.Text.Json.Serialization;

namespace VelreVel.AppBackend.Model;

public enum TeaserFontSize
{
    XSmall = 12,
    Small = 14,
    Medium = 16,
    Large = 18,
    XLarge = 20,
    XXLarge = 22,
}
