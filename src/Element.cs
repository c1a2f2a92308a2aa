/*
 * Typed row shapes for material, item-type and unit-of-measure records. PCMLOGITEMTYPE and
 * PCMFILOUNITMEASURE hold only strings, dates included. PMDMAT0001 holds decimals for MAP, Weight
 * and Volume, and ints for its unit and type codes, so JSON values for those must parse as
 * numbers.
 */
namespace SoldeVex.Mobile.Element
{
    public class PCMLOGITEMTYPE
    {
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string ItemType { get; set; }
        public string Description { get; set; }
    }

    public class PMDMAT0001
    {
        public string MaterialID { get; set; }
        public string Description { get; set; }
        public string ExternalID { get; set; }
        public decimal MAP { get; set; }
        public string MaterialType { get; set; }
        public string ProductGroup { get; set; }
        public int UnitMeasurement { get; set; }
        public string Photo { get; set; }
        public decimal Weight { get; set; }
        public int UnitWeight { get; set; }
        public decimal Volume { get; set; }
        public int UnitVolume { get; set; }
        public int BinType { get; set; }
        public int ContainerType { get; set; }
        public int DeliveryType { get; set; }
        public int PackagingType { get; set; }
        public int UnitDimension { get; set; }
    }

    public class PCMFILOUNITMEASURE
    {
        public string Description { get; set; }
        public string UnitMeasurement { get; set; }
        public string UnitGroup { get; set; }
    }
}
