/*
 * Teaser font, color, barcode and coupon enums, and since none sets values, each numbers its
 * members from zero in declaration order.
 */
namespace VelreVel.AppBackend.Model;

public enum TeaserFont
{
    Inter,
    Verveine,
    Payback
}

public enum TeaserFontColor
{
    Dark,
    Light,
    Brand,
    Payback
}

public enum BarcodeType
{
    gs1,
    databar,
    code128
}

public enum CouponType
{
    pbGeneric,
    pbCategory,
    realBar,
    Arcado
}
