/*
 * Converts schema objects from Real.StoreInfo into local models. StoreInformation takes a
 * StoreInfoService, copies its petrol station, services and concessionaires, and each nested class
 * copies its fields from the matching schema object. Petrolstation2 drops fuels whose value is
 * "0", and Fuel2 splits each remaining price string into display pieces. Only Petrolstation2
 * checks for a null source; the other constructors use their argument directly.
 */
using Real.StoreInfo;
using Real.StoreInfo.Schemas;


namespace renbetro.Services.StoreInfo.Models
{
    public class StoreInformation
    {
        public List<Service> Services { get; set; }
        public List<Concessionaire> Concessionaires { get; set; }
        public Petrolstation2 Petrolstation { get; set; }

        /// <summary>
        /// Starts with empty lists, which the service constructor chains to before it appends
        /// items.
        /// </summary>
        public StoreInformation()
        {
            Services = new List<Service>();
            Concessionaires = new List<Concessionaire>();
        }

        public StoreInformation(StoreInfoService storeInfoService) : this()
        {
            // A null petrol station still yields a Petrolstation2 with an empty Fuel list, because
            // that constructor returns early.
            Petrolstation = new Petrolstation2(storeInfoService.StoreInformation.Petrolstation);

            foreach (var s in storeInfoService.StoreInformation.Services)
            {
                Services.Add(new Service(s));
            }

            foreach (var c in storeInfoService.StoreInformation.Concessionaires)
            {
                Concessionaires.Add(new Concessionaire(c));
            }
        }
    }

    public class Service
    {
        public Uri Image { get; set; }
        public Uri ServiceImage { get; set; }
        public string Name { get; set; }
        public string ServiceTextDesktop { get; set; }
        public ServiceType Type { get; set; }

        public Service(Real.StoreInfo.Schemas.Service service)
        {
            Image = service.Image;
            ServiceImage = service.ServiceImage;
            Name = service.Name;
            ServiceTextDesktop = service.ServiceTextDesktop;
            Type = new ServiceType(service.Type);
        }

    }

    public class Concessionaire
    {
        public string Title { get; set; }
        public string Image { get; set; }
        public ServiceType Type { get; set; }

        public Concessionaire(Real.StoreInfo.Schemas.Concessionaire concessionaire)
        {
            Title = concessionaire.Title;
            Image = concessionaire.Image;
            Type = new ServiceType(concessionaire.Type);
        }
    
    }

    public class ServiceType
    {
        public string Title { get; set; }

        public ServiceType(Real.StoreInfo.Schemas.ServiceType type)
        {
            Title = type.Title;
        }
    }



    public class Fuel2
    {
        public string Name { get; set; }
        public long Timestamp { get; set; }

        public string Value { get; set; }

        public string ValueWithTwoDigitsAfterComma { get; set; }

        public string ValueLastDigit { get; set; }


        public Fuel2()
        {

        }
        public Fuel2(Real.StoreInfo.Schemas.Fuel fuel)
        {
            Name = fuel.Name;
            Timestamp = fuel.Timestamp;
            // Inserts a comma after the first character: "1799" becomes "1,799", so
            // ValueWithTwoDigitsAfterComma is "1,79" and ValueLastDigit is "9"; Value needs at
            // least three characters before the insert, or the range on the next line throws.
            Value = fuel.Value.Insert(1, ",");
            ValueWithTwoDigitsAfterComma = Value[0..4];
            ValueLastDigit = Value.Substring(Value.Length-1,1);

        }
    }

    public class Petrolstation2
    {
        public string Id { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Postcode { get; set; }
        public List<Fuel2> Fuel { get; set; }

        public Petrolstation2()
        {
            Fuel = new List<Fuel2>();
        }
        public Petrolstation2(Real.StoreInfo.Schemas.Petrolstation petrolstation) : this()
        {
            // A null source leaves every field null and Fuel empty.
            if (petrolstation == null) return;

            Id = petrolstation.Id;
            Street = petrolstation.Street;
            City = petrolstation.City;
            Postcode = petrolstation.Postcode;
            foreach (var fuel in petrolstation.Fuels)
            {
                // Only a value equal to exactly the string "0" is skipped; every other value goes
                // through Fuel2's formatting.
                if(!fuel.Value.Equals("0"))
                    Fuel.Add(new Fuel2(fuel));
            }
        }
    }
}
