/*
 * Holds one camera's identifiers and network addresses, plus a HasData flag that the constructor
 * sets to false.
 */
namespace ASFCheckFv
{
    public class CameraInfo
    {
        public string GUID { get; set; }
        public int CamID { get; set; }
        public string IPAddress { get; set; }
        public string MacAddress { get; set; }
        public bool HasData { get; set; }

        public CameraInfo()
        {
            HasData = false;
        }
    }
}
