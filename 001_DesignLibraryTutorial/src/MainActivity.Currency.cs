/*
 * Chooses the currency for showing amounts from the device's current region and sets three static
 * members of the activity: CurrencyName, CurrencyMultiplier and CurrencySymbol. A region whose
 * currency is not the Canadian dollar triggers a blocking HTTP request for the latest rates based
 * on CAD. The rate that matches the region's ISO code is then read from the JSON reply.
 * Unsupported currencies, and any exception, fall back to CAD with a multiplier of 1 and the "$"
 * symbol.
 */
using System;
using System.Net.Security;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Net.ArcanaStudio.ColorPicker;
using Plugin.CurrentActivity;
using HLMCore;
using Firebase.Storage;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace DesignLibrary_Tutorial
{
    public partial class MainActivity : AppCompatActivity, ViewTreeObserver.IOnScrollChangedListener, IOnColorChangedListener
    {
        /// <summary>
        /// Runs synchronously: the network call and the body read both use .Result, so the calling
        /// thread waits for the whole round trip. The three members are written only on the paths
        /// noted below, so some outcomes leave their earlier values in place.
        /// </summary>
        static void SetCurrencyData()
        {
            // Three-letter ISO 4217 code of the current region's currency, such as "EUR", used as
            // the switch key and stored as the name.
            var nf = RegionInfo.CurrentRegion.ISOCurrencySymbol;
            // Locally written symbol for the same currency, such as "€", stored as the display
            // symbol when a rate is found.
            var ns = RegionInfo.CurrentRegion.CurrencySymbol;
            // For a Canadian region nothing is assigned, so the three members keep whatever values
            // they already had.
            if (nf != "CAD")
            {
                try
                {
                    // With base=CAD, each entry under "rates" is the number of units of that
                    // currency per one Canadian dollar. Multiplying a CAD amount by it gives the
                    // local amount; for example, a rate of 0.68 turns 10 CAD into 6.8.
                    String url = "https://api.exchangeratesapi.io/latest?base=CAD";
                    var client = new HttpClient();
                    // The full request URL is the base address, so GetAsync("") below requests
                    // exactly that URL.
                    client.BaseAddress = new Uri(url);
                    // Asks the server for a JSON reply, which the deserialisation below expects.
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // Blocks until the response arrives. Network failures surface here as an
                    // exception and are handled by the catch at the end.
                    HttpResponseMessage response = client.GetAsync("").Result;
                    // A non-success status skips every assignment and, unlike the catch, applies
                    // no CAD fallback, so earlier values remain.
                    if (response.IsSuccessStatusCode)
                    {
                        // Parsed as a dynamic JSON object, so result.rates.XYZ is resolved at run
                        // time. Each case's property name must match a key in the reply's "rates"
                        // object, and a binding or conversion error lands in the catch.
                        dynamic result = JsonConvert.DeserializeObject<object>(response.Content.ReadAsStringAsync().Result);
                        // Each case copies the region's code and symbol and reads the rate under
                        // the same code. The list of cases is therefore the set of currencies that
                        // get converted.
                        switch (nf)
                        {
                            // Every case follows the same three assignments. Supporting a new
                            // currency means adding a case whose label and rates property use that
                            // currency's ISO code.
                            case "BGN":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.BGN;
                                CurrencySymbol = ns;
                                break;
                            case "NZD":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.NZD;
                                CurrencySymbol = ns;
                                break;
                            case "ILS":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.ILS;
                                CurrencySymbol = ns;
                                break;
                            case "RUB":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.RUB;
                                CurrencySymbol = ns;
                                break;
                            case "USD":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.USD;
                                CurrencySymbol = ns;
                                break;
                            case "PHP":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.PHP;
                                CurrencySymbol = ns;
                                break;
                            case "CHF":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.CHF;
                                CurrencySymbol = ns;
                                break;
                            case "AUD":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.AUD;
                                CurrencySymbol = ns;
                                break;
                            case "JPY":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.JPY;
                                CurrencySymbol = ns;
                                break;
                            case "TRY":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.TRY;
                                CurrencySymbol = ns;
                                break;
                            case "HKD":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.HKD;
                                CurrencySymbol = ns;
                                break;
                            case "MYR":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.MYR;
                                CurrencySymbol = ns;
                                break;
                            // A currency listed here but absent from the reply's rates is not
                            // caught by the default branch. It fails at run time in the assignment
                            // and falls through to the catch's CAD fallback.
                            case "HRK":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.HRK;
                                CurrencySymbol = ns;
                                break;
                            case "CZK":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.CZK;
                                CurrencySymbol = ns;
                                break;
                            case "IDR":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.IDR;
                                CurrencySymbol = ns;
                                break;
                            case "DKK":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.DKK;
                                CurrencySymbol = ns;
                                break;
                            case "NOK":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.NOK;
                                CurrencySymbol = ns;
                                break;
                            case "HUF":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.HUF;
                                CurrencySymbol = ns;
                                break;
                            case "GBP":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.GBP;
                                CurrencySymbol = ns;
                                break;
                            case "MXN":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.MXN;
                                CurrencySymbol = ns;
                                break;
                            case "THB":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.THB;
                                CurrencySymbol = ns;
                                break;
                            case "ISK":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.ISK;
                                CurrencySymbol = ns;
                                break;
                            case "ZAR":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.ZAR;
                                CurrencySymbol = ns;
                                break;
                            case "BRL":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.BRL;
                                CurrencySymbol = ns;
                                break;
                            case "SGD":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.SGD;
                                CurrencySymbol = ns;
                                break;
                            case "PLN":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.PLN;
                                CurrencySymbol = ns;
                                break;
                            case "INR":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.INR;
                                CurrencySymbol = ns;
                                break;
                            case "KRW":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.KRW;
                                CurrencySymbol = ns;
                                break;
                            case "RON":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.RON;
                                CurrencySymbol = ns;
                                break;
                            case "CNY":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.CNY;
                                CurrencySymbol = ns;
                                break;
                            case "SEK":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.SEK;
                                CurrencySymbol = ns;
                                break;
                            // The euro is handled like the others, with its rate taken relative to
                            // CAD.
                            case "EUR":
                                CurrencyName = nf;
                                CurrencyMultiplier = result.rates.EUR;
                                CurrencySymbol = ns;
                                break;
                            // Reached for a currency with no case, such as "ARS". Amounts are then
                            // shown in Canadian dollars rather than left with stale values.
                            default:
                                CurrencyName = "CAD";
                                // A multiplier of 1 leaves CAD amounts unchanged, matching the CAD
                                // name and symbol set alongside it.
                                CurrencyMultiplier = 1;
                                // Fixed to "$" rather than the region's own symbol, because the
                                // amounts stay in Canadian dollars.
                                CurrencySymbol = "$";
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the request, the body read, the JSON parse or the dynamic
                    // rate lookup ends here. The result is the same CAD fallback as the default
                    // branch.
                    CurrencyName = "CAD";
                    CurrencyMultiplier = 1;
                    // Reset together with the name and multiplier so that the three members stay
                    // consistent after a failure.
                    CurrencySymbol = "$";
                }
            }
        }
    }
}
