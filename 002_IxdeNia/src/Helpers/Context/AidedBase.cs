using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using TS.Base;
using IxdeNia.Services;

namespace IxdeNia.Helpers.Context
{
	internal class AidedBase
	{
		public static int ProductMinPid { get; set; } = 0;//Min PID

		public static bool ComboIsCheckedType { get; set; } = false;//Group

		public static bool AcceptTerms { get; set; } = true;

		public static bool ApiIsTest { get; set; } = false;

		public static bool IsClickVerifyCode
		{
			get;
			set;
		}

		public static string HttpComboGA { get; set; } = string.Empty;

		public static string OldPhone { get; set; } = string.Empty;

		public static string OldDiscount { get; set; } = string.Empty; //save discount

		//Log interface
		internal static ILogBase LogProt { get; set; }

		/// <summary>
		/// GA
		/// </summary>
		internal static IGABase GABasePort { get; set; }

		/// <summary>
		/// Registration information
		/// </summary>
		internal static IRegisters RegistersPort { get; set; }

		/// <summary>
		/// Network Request 
		/// </summary>
		internal static IHttpRequestBase NetworkRequestsPort { get; set; }

		/// <summary>
		/// Previous request parameters
		/// </summary>
		internal static Dictionary<string, string> OldParamenter { get; set; }

		/// <summary>
		/// Address of the product packages of a pid, after PurchaseApi.HttpUrl
		/// </summary>
		internal static string ProductPackageProductid { get; } = "product/package";

		/// <summary>
		/// Starts the same state that InitData resets, so the properties are never null before the
		/// first reset.
		/// </summary>
		static AidedBase()
		{
			OldPhone = string.Empty;
			OldDiscount = string.Empty;
			OldParamenter = new Dictionary<string, string>();
			HttpComboGA = string.Empty;
		}

		/// <summary>
		/// Initialize static variables
		/// </summary>
		internal static void InitData()
		{
			try
			{
				// Every session field is reset here; OldParamenter gets a new instance instead of
				// being cleared, so references held elsewhere keep the old entries.
				IsClickVerifyCode = false;

				//Reset previous request data
				OldParamenter = new Dictionary<string, string>();
				//Clear the previous discount code
				OldDiscount = string.Empty;
				OldPhone = string.Empty;
				HttpComboGA = string.Empty;
			}
			catch (Exception ex)
			{
				LogProt?.Error(IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19396), ex);
			}
		}

		/// <summary>
		/// Modify the value of the style resource
		/// </summary>
		/// <param name="resourceKey">Resource KEY</param>
		/// <param name="resourceValue">Resource Value</param>
		internal static void ResetResource(string resourceKey, object resourceValue)
		{
			try
			{
				/* Get the style resource of the application */
				ResourceDictionary resourceDictionary = Application.Current.Resources;

				// BeginInit/EndInit bracket the remove and re-add so the dictionary treats them as
				// one batch; if either step throws, EndInit is skipped and only the error is
				// logged.
				resourceDictionary.BeginInit();
				/* Check if the resource key exists */
				if (resourceDictionary.Contains(resourceKey))
				{
					/* Delete the resource key */
					resourceDictionary.Remove(resourceKey);
				}

				/* Reset resource value */
				resourceDictionary[resourceKey] = resourceValue;
				resourceDictionary.EndInit();
			}
			catch (Exception ex)
			{
				LogProt?.Error(IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19436), ex);
			}
		}

		/// <summary>
		/// Set the value of the style resource in place
		/// </summary>
		/// <param name="resourceKey">Resource KEY</param>
		/// <param name="resourceValue">Resource Value</param>
		internal static void SetResource(string resourceKey, object resourceValue)
		{
			try
			{
				Application.Current.Resources[resourceKey] = resourceValue;
			}
			catch (Exception ex)
			{
				LogProt?.Error("SetResource " + resourceKey, ex);
			}
		}

		/// <summary>
		/// The string is parsed as a SolidColorBrush object using the BrushConverter
		/// </summary>
		/// <param name="color">Color string value</param>
		/// <returns>Solid color brush</returns>
		internal static SolidColorBrush GetColorBrush(string color)
		{
			BrushConverter brushConverter = null;
			SolidColorBrush solidColorBrushPara = null;

			brushConverter = new System.Windows.Media.BrushConverter();

			//Default brush
			solidColorBrushPara = (SolidColorBrush)brushConverter.ConvertFromString(IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19466));
			try
			{
				//Get strings in XAML to color individual color brush
				solidColorBrushPara = (SolidColorBrush)brushConverter.ConvertFromString(color);
			}
			catch (Exception ex)
			{
				LogProt?.Error(IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19484), ex);
			}
			return solidColorBrushPara;
		}

		internal static Color GetStrColor(string color)
		{
			// Same pattern as GetColorBrush: the fallback colour is parsed before the try and is
			// returned when color cannot be parsed.
			Color c = (Color)ColorConverter.ConvertFromString(IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19514));
			try
			{
				c = (Color)ColorConverter.ConvertFromString(color);
			}
			catch (Exception ex)
			{
				LogProt?.Error(IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19532), ex);
			}
			return c;
		}

		/// <summary>
		/// Read Json file
		/// </summary>
		/// <typeparam name="T">Data type</typeparam>
		/// <param name="jsonName">Json file name</param>
		/// <returns>Data results</returns>
		public static T ReadJson<T>(string jsonName)
		{
			T result;
			try
			{
				// An empty name, a missing file or malformed JSON all return default(T), which is
				// null for reference types, so callers must check the result.
				if (string.IsNullOrEmpty(jsonName))
				{
					return default(T);
				}
				//Deserialize the JSON file content
				result = JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), jsonName)), new JsonSerializerSettings
				{
					NullValueHandling = NullValueHandling.Ignore
				});
			}
			catch (Exception ex)
			{
				LogProt?.Error(IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19558), ex);
				return default(T);
			}
			return result;
		}

		/// <summary>
		/// Assembly request parameters
		/// </summary>
		/// <param name="pairs">Keyvalue collection</param>
		/// <returns>request parameters</returns>
		internal static string GetHttpPatamenter(Dictionary<string, string> pairs)
		{
			//Splicing parameter data
			string value = "";
			// The first pair gets a different leading separator from the rest; an empty dictionary
			// gives an empty string. Pairs follow dictionary enumeration order, and keys and
			// values are joined without any escaping.
			if (pairs.Count > 0)
			{
				bool flag = true;

				foreach (var item in pairs)
				{
					if (flag)
					{
						value = IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19634) + item.Key + ""
							+ IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19640) + item.Value + "";
					}
					else
					{
						value += IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19646) + item.Key + ""
							+ IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19640) + item.Value + "";
					}
					flag = false;
				}
			}
			return value;
		}

		internal static string GetHttpUrlStitch(string url)
		{
			return PurchaseApi.HttpUrl + url;
		}

		internal static string GetHttpUrlStitchCommon(string url)
		{
			return PurchaseApi.HttpUrlCommon + url;
		}

		public static string ReadJsonObjectKey(string json, string key)
		{
			//Check parameters
			string result = string.Empty;
			if (string.IsNullOrEmpty(json))
			{
				return "";
			}
			try
			{
				//Deserialize the JSON string into a dynamic object
				dynamic obj = JsonConvert.DeserializeObject(json);
				// The JSON is enumerated as a collection of items; the first item whose name
				// member equals key wins, and the loop stops there.
				foreach (object item in obj)
				{
					dynamic itemKey = GetDynamicMember(item, IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19652));
					if (itemKey == key)
					{
						// The matched item's value member goes through a static method resolved at
						// run time, and the result is assigned to a string, so a non-string return
						// throws here and is only logged at info level.
						dynamic itemValue = InvokeStaticMember(
							IxdeNia.Helpers.Context.TC_.Common.AidedBase.TypeOf(16777311),
							IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19664),
							GetDynamicMember(item, IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19698)));
						result = itemValue;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				// On any failure the result is whatever had been set before the exception, usually
				// an empty string.
				LogProt?.Info(IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19712) + ex.Message, new object[0]);
			}
			return result;
		}

		/// <summary>
		/// Read a member of a dynamic object by its name
		/// </summary>
		private static object GetDynamicMember(object target, string memberName)
		{
			// A new call site is created on every call, so nothing is cached between lookups.
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
				Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, memberName, typeof(AidedBase),
					new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		/// <summary>
		/// Invoke a static method of a type by its name with a dynamic argument
		/// </summary>
		private static object InvokeStaticMember(Type type, string methodName, object argument)
		{
			CallSite<Func<CallSite, Type, object, object>> site = CallSite<Func<CallSite, Type, object, object>>.Create(
				Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(CSharpBinderFlags.None, methodName, null, typeof(AidedBase),
					new[]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
					}));
			return site.Target(site, type, argument);
		}


		/// <summary>
		/// Read computer operating system version number
		/// </summary>
		/// <returns>Version number</returns>
		public static string ComputerOS_Version()
		{
			string pcModel = string.Empty;

			try
			{
				//Query the operating system information from the computer
				System.Management.ManagementClass managementClass = 
					new System.Management.ManagementClass(IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19774));

				System.Management.ManagementObjectCollection queryCollection = managementClass.GetInstances();

				// When several instances are returned, the last one wins. Only the text before the
				// first '|' is kept, with a fixed substring removed.
				foreach (System.Management.ManagementObject queryObject in queryCollection)
				{
					pcModel = queryObject[IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19652)].ToString().Split('|')[0].Replace(IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19820), "");
				}
			}
			catch
			{
				pcModel = string.Empty;
			}
			return pcModel;
		}

		/// <summary>
		/// Read the operating system bitness
		/// </summary>
		/// <returns>the operating system bitness</returns>
		public static string ComputerNumber()
		{
			string pcModel = string.Empty;

			try
			{
				/* Query information from the computer */
				System.Linq.Enumerable.FirstOrDefault(
					System.Linq.Enumerable
					.Select(
					System.Linq.Enumerable.Cast<System.Management.ManagementObject>(new System.Management.ManagementObjectSearcher(IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19842)).Get()
					)
					, x => x[IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(28346)]
					)
					);

				if (System.Environment.Is64BitOperatingSystem)
				{
					pcModel = IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19936);
				}
				else
				{
					pcModel = IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19928);
				}
			}
			catch
			{
				pcModel = IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19944);
			}
			return pcModel;
		}


		internal static string ComputerInformation()
		{
			string result = IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19956);
			try
			{
				// The text is trimmed so that an empty version does not leave a stray leading
				// separator.
				result = (ComputerOS_Version() + IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(4962) + ComputerNumber()).Trim();
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Set transparent mask color
		/// </summary>
		/// <param name="color">Original color</param>
		/// <param name="value">Transparent color value</param>
		/// <returns>Processed color</returns>
		public static Color ColorAddTransparency(Color color, string value)
		{
			Color result = color;
			try
			{
				string tempValue = "";
				// Color.ToString() yields "#AARRGGBB" (9 chars) for a normal colour, so
				// Substring(3, 6) drops the existing alpha and keeps RGB; the 7-char "#RRGGBB"
				// branch takes Substring(1, 6). Any other form, such as a named colour string,
				// leaves tempValue empty and the input colour is returned unchanged.
				if (color.ToString().Length == 9)
				{
					tempValue = IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19968) + value + "" + color.ToString().Substring(3, 6);
				}
				else if (color.ToString().Length == 7)
				{
					tempValue = IxdeNia.Helpers.Context.TC_.Common.AidedBase.Method(19968) + value + "" + color.ToString().Substring(1, 6);
				}
				// An invalid alpha in value makes ConvertFromString throw; the empty catch then
				// returns the original colour.
				if (!string.IsNullOrEmpty(tempValue))
				{
					result = (Color)(ColorConverter.ConvertFromString(tempValue));
				}
			}
			catch
			{
			}
			return result;
		}
	}
}
