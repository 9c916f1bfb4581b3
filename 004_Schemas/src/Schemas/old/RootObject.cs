/*
 * Plain property bags for a store detail payload, where RootObject holds one Store plus its fuel
 * station, departments and services. No serializer attributes are used, so a serializer binds each
 * JSON key to the property of the same name as written, including the lowercase first letters.
 * Several classes share names with the search schema (Store, Fuel) and differ only by namespace,
 * so the using directive decides which one is meant.
 */
using System.Collections.Generic;

namespace Real.StoreInfo.Schemas.old
{
    /// <summary>
    /// Field types differ from the search schema's Store: bkz and mmsBkz are int here but strings
    /// there, and latitude and longitude are double here but strings there, so values from the two
    /// need conversion before they are compared.
    /// </summary>
    public class Store
    {
        public string alternateTitle { get; set; }
        public string bakeryClosingTime { get; set; }
        public int bkz { get; set; }
        public int bkzWe { get; set; }
        public string cacheHash { get; set; }
        /// <summary>
        /// Typed as object, so no structure is imposed, and callers must inspect the value's
        /// runtime type before use.
        /// </summary>
        public object center { get; set; }
        public string city { get; set; }
        public string cityEncoded { get; set; }
        /// <summary>
        /// Also held on RootObject as List&lt;object&gt;; the two properties are separate and need
        /// not agree.
        /// </summary>
        public object departmentOpenings { get; set; }
        public string dialingCode { get; set; }
        public bool doesGfExists { get; set; }
        public bool driveStore { get; set; }
        public string facebookUrl { get; set; }
        public string fax { get; set; }
        public string fishClosingTime { get; set; }
        public string fridayEnd { get; set; }
        public string fridayStart { get; set; }
        public string gfFirstname { get; set; }
        public string gfLastname { get; set; }
        public GfPossibleSalutations gfPossibleSalutations { get; set; }
        public string gfSalutation { get; set; }
        public string gfSignaturePath { get; set; }
        public string gfTitle { get; set; }
        public string gmbh { get; set; }
        public string googleParams { get; set; }
        public string imageCompletePath { get; set; }
        public bool isBigBangStore { get; set; }
        public double latitude { get; set; }
        public string leadingStoreName { get; set; }
        public string longStoreTitle { get; set; }
        public double longitude { get; set; }
        public string mapImage { get; set; }
        public string mapImagePath { get; set; }
        public bool marketHallStore { get; set; }
        public string meatClosingTime { get; set; }
        public int mmsBkz { get; set; }
        public string mondayEnd { get; set; }
        public string mondayStart { get; set; }
        /// <summary>
        /// Uses Petrolstation, a different type from the Petrolstation2 that
        /// RootObject.petrolstation holds.
        /// </summary>
        public Petrolstation petrolstation { get; set; }
        public string phone { get; set; }
        public int pid { get; set; }
        public string pressReleaseUrl { get; set; }
        public int regionRegional { get; set; }
        public bool removeGfImage { get; set; }
        public string saturdayEnd { get; set; }
        public string saturdayStart { get; set; }
        public SeoInformation seoInformation { get; set; }
        public string seoName { get; set; }
        public string seoUrlRelative { get; set; }
        public SpecialOpening specialOpening { get; set; }
        public int storeGroup { get; set; }
        public string storeImage { get; set; }
        public string storeImagePath { get; set; }
        public string storeLogo { get; set; }
        public string storeName { get; set; }
        public string storeNameWithBkz { get; set; }
        public StoreSupplier storeSupplier { get; set; }
        public string storeType { get; set; }
        public string street { get; set; }
        public string streetEncoded { get; set; }
        public string streetName { get; set; }
        public string streetNumber { get; set; }
        public string sundayEnd { get; set; }
        public string sundayStart { get; set; }
        public string thursdayEnd { get; set; }
        public string thursdayStart { get; set; }
        public string trailingStoreName { get; set; }
        public string tuesdayEnd { get; set; }
        public string tuesdayStart { get; set; }
        public int uid { get; set; }
        public string wednesdayEnd { get; set; }
        public string wednesdayStart { get; set; }
        public string zipCode { get; set; }
        public string zipCodeEncoded { get; set; }
    }

    /// <summary>
    /// Each fuel is one name/value entry with its own timestamp, rather than one property per fuel
    /// as in the search schema's Fuel; value stays a string.
    /// </summary>
    public class Fuel
    {
        public string name { get; set; }
        public int timestamp { get; set; }
        public string value { get; set; }
    }

    public class Petrolstation2
    {
        public string id { get; set; }
        public string street { get; set; }
        public string city { get; set; }
        public string postcode { get; set; }
        /// <summary>
        /// Null when absent; element order follows the JSON array.
        /// </summary>
        public List<Fuel> fuel { get; set; }
    }

    public class Department
    {
        public string imageTopLevel { get; set; }
        public string headline { get; set; }
        public string description { get; set; }
    }

    public class Service
    {
        public string image { get; set; }
        public string serviceImage { get; set; }
        public string name { get; set; }
        public string serviceTextDesktop { get; set; }
    }

    public class RootObject
    {
        public Store store { get; set; }
        /// <summary>
        /// Untyped lists, so each element's shape is left to the caller.
        /// </summary>
        public List<object> departmentOpenings { get; set; }
        public List<object> announcements { get; set; }
        /// <summary>
        /// Holds Petrolstation2, whose fuel list carries a timestamp per fuel.
        /// </summary>
        public Petrolstation2 petrolstation { get; set; }
        public List<Department> departments { get; set; }
        public List<Service> services { get; set; }
    }

}
