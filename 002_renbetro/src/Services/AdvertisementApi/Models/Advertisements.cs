/*
 * Holder for one advertisement reply: the store Bkz, the requested position, its items, and the
 * success flag and message. The second constructor copies these same five fields from AdEventArgs.
 */
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Model;

namespace renbetro.Services.AdvertisementApi.Models;

public class Advertisements
{
    public string? Bkz { get; set; }
    public string? Position { get; set; }
    public List<AdvertisementModel>? Items{ get; set; }
    public bool IsSuccess { get; set; }
    public string? Message { get; set; }

    public Advertisements(){}
    public Advertisements(AdEventArgs advertisementModel){
        
        Bkz = advertisementModel.Bkz;
        Position = advertisementModel.Position;
        Items = advertisementModel.Items;
        IsSuccess = advertisementModel.IsSuccess;
        Message = advertisementModel.Message;
    }
}
