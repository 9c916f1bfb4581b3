/*
 * Layout and type enums with implicit values counted from zero, so reordering their members
 * changes their numbers.
 */
namespace VelreVel.AppBackend.Model;

public enum FeedContentLayoutVariant
{
    Layout1,
    Layout2
}

public enum FeedItemLayoutVariant
{
    TextBelow,
    TextEmbedded
}

public enum FeedItemType
{
    WebLink,
    DeepLink,
    AppLink,
    Content,
    Promotion
}
