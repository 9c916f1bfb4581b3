/*
 * Collection view whose constructor only loads its XAML-defined content.
 */
namespace renbetro.Customer.WeeklyOffers.Views;

public partial class ProductsCollectionView : CollectionView
{
    public ProductsCollectionView()
    {
        InitializeComponent();
    }
}
