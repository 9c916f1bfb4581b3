/*
 * One item on a shopping list: its text and whether it is checked off; the second constructor sets
 * both, with completion defaulting to false.
 */
namespace renbetro.Services.ShoppingList.Models
{
    public class ShoppingListEntry
    {
        public string Text { get; set; }
        public bool IsCompleted { get; set; }

        //Initializers
        public ShoppingListEntry()
        {
        }

        public ShoppingListEntry(string text, bool isCompleted = false)
        {
            string tag = $"{this}.ctor";
            try
            {
                Text = text;
                IsCompleted = isCompleted;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }
    }
}
