/*
 * Holds seven string lists describing a store's services and partners, so each instance carries
 * its own independent lists. The parameterless constructor creates all seven lists empty. The
 * location constructor chains to it and then fills only the three Markthalle lists from fixed text
 * for one of four exact location names. FoodServices, OtherServices, FoodPartners and
 * OtherPartners are never filled here and stay empty unless a caller adds to or replaces them.
 */
using System.Collections.Generic;

namespace renbetro.Customer.StoreDetail.Models;

/// <summary>
/// Information about available store services and partner stores.
/// </summary>
public class StoreInformationServices
{
    /// <summary>
    /// All seven properties have public setters, so a caller can replace a list, including with
    /// null, after construction.
    /// </summary>
    public List<string> FoodServices { get; set; }
    public List<string> OtherServices { get; set; }
    public List<string> FoodPartners { get; set; }
    public List<string> OtherPartners { get; set; }

    public List<string> MarkthalleInStore { get; set; }
    public List<string> MarkthalleServicesAndStores { get; set; }
    public List<string> MarkthalleForFamilies { get; set; }

    /// <summary>
    /// Gives every list a fresh empty instance, so readers can enumerate any property without a
    /// null check as long as nothing has replaced it.
    /// </summary>
    public StoreInformationServices()
    {
        FoodServices = new List<string>();
        OtherServices = new List<string>();
        FoodPartners = new List<string>();
        OtherPartners = new List<string>();
        MarkthalleInStore = new List<string>();
        MarkthalleServicesAndStores = new List<string>();
        MarkthalleForFamilies = new List<string>();
    }

    /// <summary>
    /// Chaining to this() makes all seven lists exist before any Add runs. The name must match
    /// exactly, using ordinal and case-sensitive comparison: "Krefeld" matches, but "krefeld" or
    /// "Krefeld " matches no branch and leaves every list empty. A null location throws
    /// NullReferenceException at the first Equals call.
    /// </summary>
    public StoreInformationServices(string location) : this()
    {
        // Krefeld fills all three Markthalle lists with 13, 12 and 6 entries. Items are stored in
        // insertion order, so readers see them in the order written here.
        if (location.Equals("Krefeld"))
        {
            MarkthalleInStore.Add("Schuh-Shop");
            MarkthalleInStore.Add("Service-Center & Abholpunkt für Online-Bestellungen");
            MarkthalleInStore.Add("kostenloses WLAN");
            MarkthalleInStore.Add("Geschenkkorbservice");
            MarkthalleInStore.Add("Bankautomat");
            MarkthalleInStore.Add("Alle Gerichte aus der Marktküche vor Ort genießen oder zum Mitnehmen.");
            MarkthalleInStore.Add("Bushaltestelle");
            MarkthalleInStore.Add("E-Bike-Ladestation");
            MarkthalleInStore.Add("Fischmarkt");
            MarkthalleInStore.Add("Hausbäckerei");
            MarkthalleInStore.Add("Meistermetzger");
            MarkthalleInStore.Add("Sushi");
            MarkthalleInStore.Add("Lebensmittelshop");
            // From here the entries go to MarkthalleServicesAndStores rather than
            // MarkthalleInStore; each branch switches lists at a point like this one.
            MarkthalleServicesAndStores.Add("Apotheke");
            MarkthalleServicesAndStores.Add("Foto / Optik");
            MarkthalleServicesAndStores.Add("Fotoautomaten");
            MarkthalleServicesAndStores.Add("Friseur");
            MarkthalleServicesAndStores.Add("Geldautomat");
            MarkthalleServicesAndStores.Add("Lotto / Toto");
            MarkthalleServicesAndStores.Add("Packstation");
            MarkthalleServicesAndStores.Add("Schuhreparatur / Schlüsseldienst / Gravuren");
            MarkthalleServicesAndStores.Add("Tankstelle");
            MarkthalleServicesAndStores.Add("Textil / Mode");
            MarkthalleServicesAndStores.Add("Textilreinigung");
            MarkthalleServicesAndStores.Add("Waschstraße");
            // Only Krefeld and Aschaffenburg add family entries, so MarkthalleForFamilies may be
            // empty for a matched location.
            MarkthalleForFamilies.Add("familienfreundliche Parkplätze nahe am Markt");
            MarkthalleForFamilies.Add("Einkaufswagen für Kinder");
            MarkthalleForFamilies.Add("Babywickelraum");
            MarkthalleForFamilies.Add("extra Gerichte für Kinder aus unserer Marktküche");
            MarkthalleForFamilies.Add("kostenloses Vorteilsprogramm „Meine Familie“");
            MarkthalleForFamilies.Add("große Baby- & Kleinkindabteilung");
        }
        else if (location.Equals("Braunschweig"))
        {
            MarkthalleInStore.Add("Service-Center & Abholpunkt für Online-Bestellungen");
            MarkthalleInStore.Add("kostenloses WLAN");
            MarkthalleInStore.Add("Geschenkkorbservice");
            MarkthalleInStore.Add("Bankautomat");
            MarkthalleInStore.Add("Alle Gerichte aus der Marktküche vor Ort genießen oder zum Mitnehmen.");
            MarkthalleInStore.Add("Fischmarkt");
            MarkthalleInStore.Add("Hausbäckerei");
            MarkthalleInStore.Add("Meistermetzger");
            MarkthalleInStore.Add("Sushi");
            MarkthalleServicesAndStores.Add("Änderungsschneiderei");
            MarkthalleServicesAndStores.Add("Apotheke");
            MarkthalleServicesAndStores.Add("ausl. Feinkost / Salate");
            MarkthalleServicesAndStores.Add("Foto / Optik");
            MarkthalleServicesAndStores.Add("Fotoautomaten");
            MarkthalleServicesAndStores.Add("Friseur");
            MarkthalleServicesAndStores.Add("Geldautomat");
            MarkthalleServicesAndStores.Add("Kosmetik / Nagelstudio");
            MarkthalleServicesAndStores.Add("Lotto / Toto mit Post");
            MarkthalleServicesAndStores.Add("Pflanzen / Blumen");
            MarkthalleServicesAndStores.Add("Reisebüro");
            MarkthalleServicesAndStores.Add("Schuhreparatur / Schlüsseldienst / Gravuren");
            MarkthalleServicesAndStores.Add("Tankstelle");
            MarkthalleServicesAndStores.Add("Textil / Mode");
            MarkthalleServicesAndStores.Add("Textilreinigung");
            MarkthalleServicesAndStores.Add("Waschstraße");
        }
        else if (location.Equals("Aschaffenburg"))
        {
            MarkthalleInStore.Add("Service-Center & Abholpunkt für Online-Bestellungen");
            MarkthalleInStore.Add("kostenloses WLAN");
            MarkthalleInStore.Add("Geschenkkorbservice");
            MarkthalleInStore.Add("Meistermetzger");
            MarkthalleInStore.Add("XL-Parkplätze");
            MarkthalleInStore.Add("Recycling-Box");
            MarkthalleInStore.Add("Leergutannahme");
            MarkthalleServicesAndStores.Add("ausl. Feinkost / Salate");
            MarkthalleServicesAndStores.Add("Fast Food / Imbiss");
            MarkthalleServicesAndStores.Add("Friseur");
            MarkthalleServicesAndStores.Add("Geldautomat");
            MarkthalleServicesAndStores.Add("Lotto / Toto mit Post");
            MarkthalleServicesAndStores.Add("Schuhreparatur / Schlüsseldienst / Gravuren");
            MarkthalleForFamilies.Add("familienfreundliche Parkplätze nahe am Markt");
            MarkthalleForFamilies.Add("Einkaufswagen für Kinder");
            MarkthalleForFamilies.Add("Babywickelraum");
            MarkthalleForFamilies.Add("extra Gerichte für Kinder aus unserer Marktküche");
            MarkthalleForFamilies.Add("kostenloses Vorteilsprogramm „Meine Familie“");
        }
        else if (location.Equals("Balingen"))
        {
            MarkthalleInStore.Add("Service-Punkt");
            MarkthalleInStore.Add("Gasflaschentausch");
            MarkthalleInStore.Add("Online-Bestellservice");
            MarkthalleInStore.Add("Service-Center & Abholpunkt für Online-Bestellungen");
            MarkthalleInStore.Add("kostenloses WLAN");
            MarkthalleInStore.Add("Geschenkkorbservice");
            MarkthalleInStore.Add("Bankautomat");
            MarkthalleInStore.Add("Hausbäckerei");
            MarkthalleInStore.Add("Meistermetzger");
            MarkthalleServicesAndStores.Add("ausl. Feinkost / Salate");
            MarkthalleServicesAndStores.Add("Bäcker");
            MarkthalleServicesAndStores.Add("Geldautomat");
            MarkthalleServicesAndStores.Add("Lotto / Toto mit Post");
            MarkthalleServicesAndStores.Add("Tankstelle");
        }
    }
}
