/*
 * Settings attached to a control: an optional switch block, control and filter identifiers, a unit
 * value, a drill-down control name, and a rule name id, key and value. ControlWithComponentsDto
 * exposes it as Configuration.
 */
namespace Dashboard.Dto.Controls
{
    public class ControlConfigurationDto
    {
        public ControlConfigurationSwitchDto Switch { get; set; }
        public int Oraclecontrolid { get; set; }
        public string Unitvalue { get; set; }
        public string Oraclecontrolidfilterid { get; set; }
        public string Drilldowncontrolname { get; set; }
        public string RuleNameID { get; set; }
        public string RuleNameKey { get; set; }
        public int RuleNameValue { get; set; }
    }
}
