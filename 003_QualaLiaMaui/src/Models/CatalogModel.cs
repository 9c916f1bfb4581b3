/*
 * Holds one catalog in app-side form, with settable properties and no logic. It shares many fields
 * with Flyer and SpecialCatalog, but Week is an int here and a string there, and NumberOfPages
 * stands where those types have Pages.
 */
using System;
using System.Collections.Generic;

namespace QualaLia.Models;

public class CatalogModel
{
    public string Name { get; set; }
    public CatalogType Kind { get; set; }
    public string Group { get; set; }
    public string Bkz { get; set; }
    public string Url { get; set; }
    public string Pdf { get; set; }
    public string Size { get; set; }
    public int NumberOfPages { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
    public int Week { get; set; }
    public string ImageIntroURL { get; set; }
    public string WebUrl { get; set; }
    public DateTime ValidFromDate { get; set; }
    public DateTime ValidUntilDate { get; set; }
    public DateTime DisplayFromDate { get; set; }
    public DateTime DisplayUntilDate { get; set; }
    public List<PageModel> Pages { get; set; }
}
