/*
 * Picks the concrete BaseMandator subtype while reading JSON: the object is loaded, and "COMPANY"
 * in mandatorType (any case) yields CompanyMandator, while any other value, a missing property or
 * null yields NaturalMandator. The serializer then fills that instance. The converter applies only
 * when BaseMandator itself is requested, and writing is disabled.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// A JSON converter that determines the correct derived type based on the discriminator property "mandatorType".
  /// </summary>
  public class BaseMandatorConverter : JsonConverter
  {
    public override bool CanConvert(Type objectType) => objectType == typeof(BaseMandator);

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
      JObject jo = JObject.Load(reader);
      string mandatorType = jo["mandatorType"]?.Value<string>();
      BaseMandator target;
      if (string.Equals(mandatorType, "COMPANY", StringComparison.OrdinalIgnoreCase))
        target = new CompanyMandator();
      else
        target = new NaturalMandator(); // default

      // The original reader was consumed by JObject.Load, so the buffered object is read again.
      serializer.Populate(jo.CreateReader(), target);
      return target;
    }

    public override bool CanWrite => false;
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
  }
}
