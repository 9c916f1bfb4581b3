namespace VelreVel.AppBackend.Model
{
    public enum RequestType
    {
        ROSSO, 
        OneSignal
    }
}
