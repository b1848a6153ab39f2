/*
 * Declares ServiceStack request DTOs for the /seltefen resource. Each class pairs an HTTP verb and
 * a path template with the properties ServiceStack fills from path placeholders, the query string
 * or the body, and IReturn<T> names the response type that typed clients deserialize. The classes
 * hold no logic and share no state. Renaming a property or editing a route template changes the
 * HTTP contract that callers and handlers bind to. Insert, Update and PartialUpdate carry the same
 * field set, and the list request reuses it as filters next to paging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ServiceStack;

namespace DATEN
{
    #region Request

    /// <summary>
    /// {MRNR} is bound from the path into the MRNR property; because it is a string, the segment
    /// text is kept as sent, including leading zeros.
    /// </summary>
    [ServiceStack.Route("/seltefen/{MRNR}", "GET", Summary = "SeltefenIdRequest", Notes = "Returns Seltefen Item by {MRNR}")]
    public class SeltefenIdRequest : IReturn<T_Seltefen>
    {

        #region Authentification Details
        public string MRNR { get; set; }
        #endregion
    }

    /// <summary>
    /// The template has no {MRNR} placeholder, so MRNR, like every other field here, is read from
    /// the body or query string rather than the path.
    /// </summary>
    [ServiceStack.Route("/seltefen/", "POST", Summary = "SeltefenInsert", Notes = "Inserts a Seltefen Item ")]
    public class SeltefenInsert : IReturn<T_Seltefen>
    {

        #region Authentification Details
        public string MRNR { get; set; }
        #endregion
        public string MRName { get; set; }

        public string Ansprechpartner { get; set; }

        public string Strasse { get; set; }

        public string Hausnummer { get; set; }

        public string Plz { get; set; }

        public string Ort { get; set; }

        public string EMail { get; set; }

        public string Telefon { get; set; }

        /// <summary>
        /// The flags are nullable, so an omitted value arrives as null rather than 0, which keeps
        /// "not sent" distinct from an explicit 0.
        /// </summary>
        public int? NSBTeilnahme { get; set; }

        public int? NSBVermittlungMR { get; set; }

        public int? NSBBenachrichtigungMR { get; set; }

        public int? FutterboerseTeilnahme { get; set; }

        public int? FutterboerseVermittlungMR { get; set; }

        public int? AbrufscheinTeilnahme { get; set; }

        public int? LEKundenportalTeilnahme { get; set; }

        public int? RISKTeilnahme { get; set; }

        public int? DUEVTeilnahme { get; set; }

        public string ErfUser { get; set; }

        /// <summary>
        /// Nullable as well, so an omitted timestamp is null instead of DateTime.MinValue.
        /// </summary>
        public System.DateTime? ErfDatum { get; set; }

        public string AendUser { get; set; }

        public System.DateTime? AendDatum { get; set; }

        public int? LandwirtBerechnung { get; set; }

        public int? LandwirtInserat { get; set; }

        public string HotlineTelefon { get; set; }

        public string HotlineEMail { get; set; }

        public string HotlineHinweis1 { get; set; }

        public string HotlineHinweis2 { get; set; }

        public string HotlineAnsprechpartner { get; set; }

    }

    /// <summary>
    /// Same field set as SeltefenInsert, but this template carries {MRNR}, so the URL identifies
    /// which item the PUT targets.
    /// </summary>
    [ServiceStack.Route("/seltefen/{MRNR}", "PUT", Summary = "SeltefenUpdate", Notes = "Updates a Seltefen Item ")]
    public class SeltefenUpdate : IReturn<T_Seltefen>
    {

        #region Authentification Details
        public string MRNR { get; set; }
        #endregion
        public string MRName { get; set; }

        public string Ansprechpartner { get; set; }

        public string Strasse { get; set; }

        public string Hausnummer { get; set; }

        public string Plz { get; set; }

        public string Ort { get; set; }

        public string EMail { get; set; }

        public string Telefon { get; set; }

        public int? NSBTeilnahme { get; set; }

        public int? NSBVermittlungMR { get; set; }

        public int? NSBBenachrichtigungMR { get; set; }

        public int? FutterboerseTeilnahme { get; set; }

        public int? FutterboerseVermittlungMR { get; set; }

        public int? AbrufscheinTeilnahme { get; set; }

        public int? LEKundenportalTeilnahme { get; set; }

        public int? RISKTeilnahme { get; set; }

        public int? DUEVTeilnahme { get; set; }

        public string ErfUser { get; set; }

        public System.DateTime? ErfDatum { get; set; }

        public string AendUser { get; set; }

        public System.DateTime? AendDatum { get; set; }

        public int? LandwirtBerechnung { get; set; }

        public int? LandwirtInserat { get; set; }

        public string HotlineTelefon { get; set; }

        public string HotlineEMail { get; set; }

        public string HotlineHinweis1 { get; set; }

        public string HotlineHinweis2 { get; set; }

        public string HotlineAnsprechpartner { get; set; }

    }

    /// <summary>
    /// Same field set and path as SeltefenUpdate; only the verb differs. Every field is nullable,
    /// so fields left out of a PATCH body arrive as null and can be told apart from values that
    /// were sent.
    /// </summary>
    [ServiceStack.Route("/seltefen/{MRNR}", "PATCH", Summary = "SeltefenPartialUpdate", Notes = "Partially Updates a Seltefen Item ")]
    public class SeltefenPartialUpdate : IReturn<T_Seltefen>
    {

        #region Authentification Details
        public string MRNR { get; set; }
        #endregion
        public string MRName { get; set; }

        public string Ansprechpartner { get; set; }

        public string Strasse { get; set; }

        public string Hausnummer { get; set; }

        public string Plz { get; set; }

        public string Ort { get; set; }

        public string EMail { get; set; }

        public string Telefon { get; set; }

        public int? NSBTeilnahme { get; set; }

        public int? NSBVermittlungMR { get; set; }

        public int? NSBBenachrichtigungMR { get; set; }

        public int? FutterboerseTeilnahme { get; set; }

        public int? FutterboerseVermittlungMR { get; set; }

        public int? AbrufscheinTeilnahme { get; set; }

        public int? LEKundenportalTeilnahme { get; set; }

        public int? RISKTeilnahme { get; set; }

        public int? DUEVTeilnahme { get; set; }

        public string ErfUser { get; set; }

        public System.DateTime? ErfDatum { get; set; }

        public string AendUser { get; set; }

        public System.DateTime? AendDatum { get; set; }

        public int? LandwirtBerechnung { get; set; }

        public int? LandwirtInserat { get; set; }

        public string HotlineTelefon { get; set; }

        public string HotlineEMail { get; set; }

        public string HotlineHinweis1 { get; set; }

        public string HotlineHinweis2 { get; set; }

        public string HotlineAnsprechpartner { get; set; }

    }

    /// <summary>
    /// On this GET every property binds from the query string; for example
    /// /seltefen/?page=2&amp;size=50&amp;Plz=12345 fills page, size and Plz and leaves all the
    /// others null.
    /// </summary>
    [ServiceStack.Route("/seltefen/", "GET", Summary = "SeltefenAllRequest", Notes = "Returns All Seltefen Items ")]
    public class SeltefenAllRequest : IReturn<List<T_Seltefen>>
    {
        #region Paging

        /// <summary>
        /// Both paging values are nullable, so a request without them carries null rather than 0.
        /// </summary>
        public int? size { get; set; }

        public int? page { get; set; }

        #endregion

        #region Filter
        /// <summary>
        /// The filters mirror the item fields one for one, and each filter that is not set stays
        /// null.
        /// </summary>
        public string MRNR { get; set; }
        public string MRName { get; set; }
        public string Ansprechpartner { get; set; }
        public string Strasse { get; set; }
        public string Hausnummer { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string EMail { get; set; }
        public string Telefon { get; set; }
        public int? NSBTeilnahme { get; set; }
        public int? NSBVermittlungMR { get; set; }
        public int? NSBBenachrichtigungMR { get; set; }
        public int? FutterboerseTeilnahme { get; set; }
        public int? FutterboerseVermittlungMR { get; set; }
        public int? AbrufscheinTeilnahme { get; set; }
        public int? LEKundenportalTeilnahme { get; set; }
        public int? RISKTeilnahme { get; set; }
        public int? DUEVTeilnahme { get; set; }
        public string ErfUser { get; set; }
        public System.DateTime? ErfDatum { get; set; }
        public string AendUser { get; set; }
        public System.DateTime? AendDatum { get; set; }
        public int? LandwirtBerechnung { get; set; }
        public int? LandwirtInserat { get; set; }
        public string HotlineTelefon { get; set; }
        public string HotlineEMail { get; set; }
        public string HotlineHinweis1 { get; set; }
        public string HotlineHinweis2 { get; set; }
        public string HotlineAnsprechpartner { get; set; }
        #endregion
    }

    /// <summary>
    /// The response is a bool rather than the deleted item, as the IReturn&lt;bool&gt; marker
    /// declares.
    /// </summary>
    [ServiceStack.Route("/seltefen/{MRNR}", "DELETE", Summary = "SeltefenDelete", Notes = "Deletes a Seltefen Item ")]
    public class SeltefenDelete : IReturn<bool>
    {

        #region Authentification Details
        public string MRNR { get; set; }

        /// <summary>
        /// Nullable, so a DELETE without a force value carries null, which is distinct from an
        /// explicit false.
        /// </summary>
        public bool? force { get; set; }
        #endregion
    }

    /// <summary>
    /// The literal segment "candelete" comes before {MRNR}, so this path does not overlap with the
    /// GET route on /seltefen/{MRNR}.
    /// </summary>
    [ServiceStack.Route("/seltefen/candelete/{MRNR}", "GET", Summary = "SeltefenCanDelete", Notes = "Check if Seltefen can be deleted")]
    public class SeltefenCanDelete : IReturn<Boolean>
    {
        public string MRNR { get; set; }
    }

    /// <summary>
    /// A literal segment that the GET route on /seltefen/{MRNR} could also match; ServiceStack
    /// prefers routes with more literal segments, which is what lets this one win.
    /// </summary>
    [ServiceStack.Route("/seltefen/serviceinformationen", "GET", Summary = "MRServiceInfoRequest", Notes = "Lade Seltefen Service-Informationen")]
    public class MRServiceInfoRequest : IReturn<List<MRServiceInfoResponse>>
    {

    }

    /// <summary>
    /// Also a literal segment beside /seltefen/{MRNR}, relying on the same
    /// literal-over-variable route preference.
    /// </summary>
    [ServiceStack.Route("/seltefen/produkte", "GET", Summary = "GetProducts", Notes = "Returns all valid Products without Login and subscribed MR")]
    public class GetProducts : IReturn<List<MRProdukt>>	{}

    /// <summary>
    /// The lower-case {mrnr} still binds to the MRNR property, because ServiceStack matches route
    /// variables to property names without regard to case.
    /// </summary>
    [ServiceStack.Route("/seltefen/{mrnr}/produkte", "GET", Summary = "GetProductsForMR", Notes = "Returns the currently subscribed products for mr")]
    public class GetProductsForMR : IReturn<List<MRProdukt>>
    {
        /// <summary>
        /// Typed as int here, unlike the string MRNR of the /seltefen/{MRNR} requests, so the path
        /// segment has to parse as a whole number.
        /// </summary>
        public int MRNR { get; set; }
    }

    /// <summary>
    /// Both placeholders come from the path: /seltefen/7/produkte/ABC sets MRNR = 7 and SKU =
    /// "ABC".
    /// </summary>
    [ServiceStack.Route("/seltefen/{mrnr}/produkte/{SKU}", "GET", Summary = "GetProductForMR", Notes = "Returns the current state of a specified product and if necessary documents to subscribe")]
    public class GetProductForMR : IReturn<MRProdukt>
    {
        public int MRNR { get; set; }
        public string SKU { get; set; }
    }

    [ServiceStack.Route("/seltefen/{mrnr}/apps", "GET", Summary = "GetAppLinksForMR", Notes = "Returns references to other subscribed mr products / mobile applications")]
    public class GetAppLinksForMR : IReturn<List<MRAppref>>
    {
        /// <summary>
        /// Bound as an int from {mrnr}, in the same way as GetProductsForMR.
        /// </summary>
        public int MRNR { get; set; }
    }

    /// <summary>
    /// Both keys come only from path segments, and the response is a list of
    /// AzureStorageDbClientData entries rather than file content.
    /// </summary>
    [ServiceStack.Route("/seltefen/{mrnr}/apps/{IDApplink}/bilder", "GET")]
    public class Prd_AppLinks_BilderAllRequest : IReturn<List<AzureStorageDbClientData>>
    {
        public int MRNR { get; set; }
        public int IDApplink { get; set; }
    }

    /// <summary>
    /// Implements IFileReturn alongside IReturn&lt;Stream&gt;, so the response is a raw stream
    /// rather than a serialized DTO. All three keys come from the path:
    /// /seltefen/7/apps/3/bilder/12 gives MRNR 7, IDApplink 3 and ID 12.
    /// </summary>
    [ServiceStack.Route("/seltefen/{mrnr}/apps/{IDApplink}/bilder/{ID}", "GET")]
    public class Prd_AppLinks_BilderIdRequest : IFileReturn, IReturn<Stream>
    {
        public int ID { get; set; }
        public int MRNR { get; set; }
        public int IDApplink { get; set; }

    }


    #endregion
}
