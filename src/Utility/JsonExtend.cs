/*
 * Newtonsoft.Json helpers, written as extension methods, that turn objects into JSON text and JSON
 * text into objects, lists, tables and token trees. Null input returns null, default or an empty
 * container instead of throwing. The JObject and JArray parsers strip "&nbsp;" before parsing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Jalrano.Notice.Utility
{
    /// <summary>
    /// Json解析类
    /// </summary>
    public static class JsonExtend
    {
        /// <summary>
        /// Json文本转对象，Json字段名需要和属性名相同(不区分大小写)
        /// </summary>
        public static object ToJson(this string Json)
        {
            // A string receiver binds to this overload rather than ToJson(object), so calling
            // ToJson on a string parses it. With no target type, the result is a token tree such
            // as a JObject.
            return Json == null ? null : JsonConvert.DeserializeObject(Json);
        }
        public static string ToJson(this object obj)
        {
            // Dates are written as year-month-day with 24-hour time to the second, with no offset
            // and no fraction.
            var timeConverter = new Newtonsoft.Json.Converters.IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" };
            return JsonConvert.SerializeObject(obj, timeConverter);
        }
        public static string ToJson(this object obj, string datetimeformats)
        {
            var timeConverter = new Newtonsoft.Json.Converters.IsoDateTimeConverter { DateTimeFormat = datetimeformats };
            return JsonConvert.SerializeObject(obj, timeConverter);
        }
        public static T ToObject<T>(this string Json)
        {
            // Null gives default(T): null for reference types and 0 for int.
            return Json == null ? default(T) : JsonConvert.DeserializeObject<T>(Json);
        }
        /// <summary>
        /// Json文本转对象集合，Json字段名需要和属性名相同(不区分大小写)
        /// </summary>
        public static List<T> ToList<T>(this string Json)
        {
            // Null gives null, not an empty list.
            return Json == null ? null : JsonConvert.DeserializeObject<List<T>>(Json);
        }
        /// <summary>
        /// Json文本转DataTable数据表，Json的Key为列名
        /// </summary>
        public static DataTable ToTable(this string Json)
        {
            return Json == null ? null : JsonConvert.DeserializeObject<DataTable>(Json);
        }
        /// <summary>
        /// Json文本转JObject,JObject是一种动态类型，可以序列化为json
        /// </summary>
        /// <param name="Json"></param>
        /// <returns></returns>
        public static JObject ToJObject(this string Json)
        {
            // Null gives an empty object; "&nbsp;" is stripped first so HTML-pasted text still
            // parses.
            return Json == null ? JObject.Parse("{}") : JObject.Parse(Json.Replace("&nbsp;", ""));
        }
        public static JArray ToJArray(this string Json)
        {
            // Null gives an empty array, with the same "&nbsp;" stripping as ToJObject.
            return Json == null ? JArray.Parse("[]") : JArray.Parse(Json.Replace("&nbsp;", ""));
        }
    }
}
