/*
 * Holds one page: its number, an image URL and a list of Angebote records.
 */
using System.Collections.Generic;
using QualaLia.Schemas.Offers;

namespace QualaLia.Models;

public class PageModel
{
    public int PageNumber { get; set; }
    public string ImageUrl { get; set; }
    public List<Angebote> Products { get; set; }
}
