/*
 * Declares ServiceStack request DTOs for a logout call, for legal-document endpoints under
 * /seltefen, and for record endpoints on stm_Betrieb, on its nested stm_Betrieb_Adresse records
 * and on stm_Users. Each class is bound to a path and an HTTP verb by its Route attribute. Its
 * IReturn<T> marker tells ServiceStack's typed clients which response type to deserialize. When a
 * request arrives, path placeholders such as {ID} or {mrnr} fill the property of the same name,
 * and the other properties come from the query string or the request body. The entity DTOs follow
 * one pattern: GET by ID, POST insert, PUT update, PATCH partial update, GET list with filters and
 * paging, DELETE with an optional force flag, and a candelete check.
 */
using System;
using System.Collections.Generic;


namespace DATEN {
    /// <summary>
    /// GET /oauth2/logout/ has no placeholders, so AdditionalCommands can only arrive as a
    /// query-string value, as in /oauth2/logout/?AdditionalCommands=x, and it stays null when left
    /// out. A typed client receives the Boolean response.
    /// </summary>
    [ServiceStack.Route ("/oauth2/logout/", "GET", Summary="LogoutRequest", Notes="Performs Logout.")]
    public class LogoutRequest : ServiceStack.IReturn<System.Boolean>
    {
        public System.String AdditionalCommands { get; set; }
    }
    
    /// <summary>
    /// mrnr comes from the path segment and unternehmenstypArt from the query string. For GET
    /// /seltefen/123/rechtlichedokumente?unternehmenstypArt=A, the DTO holds mrnr "123" and
    /// unternehmenstypArt "A". Without the query value, unternehmenstypArt stays null. A POST to
    /// the same path binds to CreateNewRechtlichesDokument instead, so the verb alone separates
    /// reading from creating.
    /// </summary>
    [ServiceStack.Route ("/seltefen/{mrnr}/rechtlichedokumente", "GET", Summary="GetAllSelteFenRechtlicheDokumente", Notes="Get all current legal documents for a MR. ")]
    public class GetAllSelteFenRechtlicheDokumente : ServiceStack.IReturn<System.Collections.Generic.List<RechtlichesDokument>>
    {
        public System.String unternehmenstypArt { get; set; }
        /// <summary>
        /// mrnr is a string here, so any path text binds without numeric conversion. The
        /// stm_Betrieb DTOs carry MRNR as a nullable Int32 instead.
        /// </summary>
        public System.String mrnr { get; set; }
    }
    
    /// <summary>
    /// This route adds a literal /user segment below the list path, giving four segments against
    /// three, so the two routes never match the same URL. Only mrnr comes from the path. userEmail,
    /// anwendung and unternehmenstypArt come from the query string and are null when left out.
    /// </summary>
    [ServiceStack.Route ("/seltefen/{mrnr}/rechtlichedokumente/user", "GET", Summary="GetSelteFenUserUncommittedRechtlicheDokumente", Notes="Get all uncommitted, but necessary legal documents for a user. ")]
    public class GetSelteFenUserUncommittedRechtlicheDokumente : ServiceStack.IReturn<System.Collections.Generic.List<RechtlichesDokument>>
    {
        public System.String unternehmenstypArt { get; set; }
        public System.String userEmail { get; set; }
        public System.String anwendung { get; set; }
        public System.String mrnr { get; set; }
    }
    
    /// <summary>
    /// This POST path has no placeholders, so all four values are read from the request rather than
    /// the URL, unlike the GET routes above. The user-specific GET differs from it by verb and by
    /// its extra {mrnr} segment.
    /// </summary>
    [ServiceStack.Route ("/seltefen/rechtlichedokumente/user", "POST", Summary="SubscribeToRechtlicheDokumente", Notes="Subscribe to one or more 'rechtliche Dokumente'")]
    public class SubscribeToRechtlicheDokumente : ServiceStack.IReturn<RechtlichesDokumentZustimmung>
    {
        public System.String UserEmail { get; set; }
        public System.String Anwendung { get; set; }
        public System.String MRNR { get; set; }
        /// <summary>
        /// This Int32 property shares its name with the RechtlichesDokument type. Inside this class
        /// the name resolves to the property, and an omitted value deserializes as 0.
        /// </summary>
        public System.Int32 RechtlichesDokument { get; set; }
    }
    
    /// <summary>
    /// This is a POST on the same path as the GET list: mrnr comes from the path and the other
    /// fields from the body. Value-type fields take their defaults when missing: Firmierung is 0,
    /// ZustimmungErforderlich is false and GueltigAb is DateTime.MinValue. A handler therefore
    /// cannot tell an absent value from one sent as that default.
    /// </summary>
    [ServiceStack.Route ("/seltefen/{mrnr}/rechtlichedokumente", "POST", Summary="CreateNewRechtlichesDokument", Notes="Create a new 'rechtliches Dokument' for MRNR and company.")]
    public class CreateNewRechtlichesDokument : ServiceStack.IReturn<RechtlichesDokument>
    {
        public System.String mrnr { get; set; }
        public System.Int32 Firmierung { get; set; }
        public System.String Art { get; set; }
        public System.String Beschreibung { get; set; }
        public System.DateTime GueltigAb { get; set; }
        public System.Boolean ZustimmungErforderlich { get; set; }
    }
    
    /// <summary>
    /// firma is an Int32 placeholder, so /seltefen/123/firmierung/7/rechtlichedokumente yields mrnr
    /// "123" and firma 7. A non-numeric firma segment fails conversion to Int32.
    /// </summary>
    [ServiceStack.Route ("/seltefen/{mrnr}/firmierung/{firma}/rechtlichedokumente", "GET", Summary="GetAllSelteFenFirmierungRechtlicheDokumente", Notes="Get all current legal documents for that MR.")]
    public class GetAllSelteFenFirmierungRechtlicheDokumente : ServiceStack.IReturn<System.Collections.Generic.List<RechtlichesDokument>>
    {
        public System.String mrnr { get; set; }
        public System.Int32 firma { get; set; }
    }
    
    /// <summary>
    /// This route fetches one document by the integer id in the path. Its three-segment path has
    /// the same length as GET /seltefen/{mrnr}/rechtlichedokumente. The literal segments sit in
    /// different positions (rechtlichesdokument second here, rechtlichedokumente third there), so
    /// one URL cannot match both.
    /// </summary>
    [ServiceStack.Route ("/seltefen/rechtlichesdokument/{id}", "GET", Summary="GetSelteFenRechtlicheDokumenteById", Notes="Get a document identified by it's id.")]
    public class GetSelteFenRechtlicheDokumenteById : ServiceStack.IReturn<RechtlichesDokument>
    {
        public System.Int32 id { get; set; }
    }
    
    /// <summary>
    /// This POST and the GET below share /seltefen/rechtlichesdokument/{id}/file and differ only by
    /// verb. Here id comes from the path and mrnr from the query or body. The DTO names the target
    /// document but declares no property for file content. The Object response type gives the typed
    /// client no concrete result type.
    /// </summary>
    [ServiceStack.Route ("/seltefen/rechtlichesdokument/{id}/file", "POST", Summary="AddFileToSelteFenRechtlichesDokument", Notes="Add a file to ")]
    public class AddFileToSelteFenRechtlichesDokument : ServiceStack.IReturn<System.Object>
    {
        public System.String mrnr { get; set; }
        public System.Int32 id { get; set; }
    }
    
    /// <summary>
    /// This is the GET counterpart of the upload route: id comes from the path and type from the
    /// query string. For example, /seltefen/rechtlichesdokument/42/file?type=x gives id 42 and type
    /// "x". With IReturn&lt;Object&gt;, the caller must handle whatever body the server sends back.
    /// </summary>
    [ServiceStack.Route ("/seltefen/rechtlichesdokument/{id}/file", "GET", Summary="DownloadFileSelteFenRechlichesDokument", Notes="Download the file identified by it's id.")]
    public class DownloadFileSelteFenRechlichesDokument : ServiceStack.IReturn<System.Object>
    {
        public System.Int32 id { get; set; }
        public System.String type { get; set; }
    }
    
    /// <summary>
    /// This route reads one stm_Betrieb by the Int32 ID in the path. PUT, PATCH and DELETE use the
    /// same path, and each binds to its own DTO by verb.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/{ID}", "GET", Summary="stm_BetriebIdRequest", Notes="Returns stm_Betrieb Item by {ID}")]
    public class stm_BetriebIdRequest : ServiceStack.IReturn<stm_Betrieb>
    {
        public System.Int32 ID { get; set; }
    }
    
    /// <summary>
    /// A POST to the collection path has no placeholder, so every field, including ID, comes from
    /// the body. An omitted ID arrives as 0. Omitted nullable Int32, Double and DateTime fields and
    /// omitted strings arrive as null, so ID is the only field with a non-null default.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/", "POST", Summary="stm_BetriebInsert", Notes="Inserts a stm_Betrieb Item ")]
    public class stm_BetriebInsert : ServiceStack.IReturn<stm_Betrieb>
    {
        public System.Int32 ID { get; set; }
        public System.Nullable<System.Int32> ID_Bundesland { get; set; }
        public System.Nullable<System.Int32> ID_Regierungsbezirk { get; set; }
        public System.Nullable<System.Int32> ID_Owner { get; set; }
        public System.Nullable<System.Int32> ID_Debitor { get; set; }
        public System.String Strasse { get; set; }
        public System.String Hausnr { get; set; }
        public System.String PLZ { get; set; }
        public System.String Ort { get; set; }
        public System.String EMail { get; set; }
        public System.String Mitgliedsnr { get; set; }
        public System.String Betriebsnr { get; set; }
        /// <summary>
        /// On this entity MRNR is a nullable Int32, while the /seltefen DTOs and stm_Users carry it
        /// as a string, so passing a value between them needs a conversion.
        /// </summary>
        public System.Nullable<System.Int32> MRNR { get; set; }
        public System.String Telefon { get; set; }
        public System.String Mobil { get; set; }
        public System.String Vorname { get; set; }
        public System.String Nachname { get; set; }
        public System.String Anrede { get; set; }
        public System.String Firma { get; set; }
        public System.Nullable<System.Double> Flaeche { get; set; }
        public System.String Fax { get; set; }
        public System.String Ortsteil { get; set; }
        /// <summary>
        /// The erstellt, geaendert and geloescht date and user fields are ordinary request fields
        /// here, so a client can send them. Nothing in this DTO fills them in.
        /// </summary>
        public System.Nullable<System.DateTime> erstelltAm { get; set; }
        public System.Nullable<System.Int32> erstelltDurch { get; set; }
        public System.Nullable<System.DateTime> geaendertAm { get; set; }
        public System.Nullable<System.Int32> geaenderDurch { get; set; }
        public System.Nullable<System.DateTime> geloeschtAm { get; set; }
        public System.Nullable<System.Int32> geloeschtDurch { get; set; }
        public System.Nullable<System.Int32> InvekosImport { get; set; }
        public System.Nullable<System.DateTime> InvekosImportAm { get; set; }
        public System.String Zuweisung { get; set; }
        public System.Nullable<System.Int32> MRFreigabe { get; set; }
    }
    
    /// <summary>
    /// This is a full update: ID is bound from the path placeholder and the other fields from the
    /// body. The property set is the same as in the insert and patch DTOs, so the verb alone
    /// chooses between full and partial update.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/{ID}", "PUT", Summary="stm_BetriebUpdate", Notes="Updates a stm_Betrieb Item ")]
    public class stm_BetriebUpdate : ServiceStack.IReturn<stm_Betrieb>
    {
        public System.Int32 ID { get; set; }
        public System.Nullable<System.Int32> ID_Bundesland { get; set; }
        public System.Nullable<System.Int32> ID_Regierungsbezirk { get; set; }
        public System.Nullable<System.Int32> ID_Owner { get; set; }
        public System.Nullable<System.Int32> ID_Debitor { get; set; }
        public System.String Strasse { get; set; }
        public System.String Hausnr { get; set; }
        public System.String PLZ { get; set; }
        public System.String Ort { get; set; }
        public System.String EMail { get; set; }
        public System.String Mitgliedsnr { get; set; }
        public System.String Betriebsnr { get; set; }
        public System.Nullable<System.Int32> MRNR { get; set; }
        public System.String Telefon { get; set; }
        public System.String Mobil { get; set; }
        public System.String Vorname { get; set; }
        public System.String Nachname { get; set; }
        public System.String Anrede { get; set; }
        public System.String Firma { get; set; }
        public System.Nullable<System.Double> Flaeche { get; set; }
        public System.String Fax { get; set; }
        public System.String Ortsteil { get; set; }
        public System.Nullable<System.DateTime> erstelltAm { get; set; }
        public System.Nullable<System.Int32> erstelltDurch { get; set; }
        public System.Nullable<System.DateTime> geaendertAm { get; set; }
        public System.Nullable<System.Int32> geaenderDurch { get; set; }
        public System.Nullable<System.DateTime> geloeschtAm { get; set; }
        public System.Nullable<System.Int32> geloeschtDurch { get; set; }
        public System.Nullable<System.Int32> InvekosImport { get; set; }
        public System.Nullable<System.DateTime> InvekosImportAm { get; set; }
        public System.String Zuweisung { get; set; }
        public System.Nullable<System.Int32> MRFreigabe { get; set; }
    }
    
    /// <summary>
    /// This PATCH carries the same fields as the PUT. Most fields are nullable or strings, so a
    /// field left out of the body arrives as null, which lets a handler tell "not sent" from a sent
    /// value. ID is non-nullable and comes from the path.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/{ID}", "PATCH", Summary="stm_BetriebPartialUpdate", Notes="Partially Updates a stm_Betrieb Item ")]
    public class stm_BetriebPartialUpdate : ServiceStack.IReturn<stm_Betrieb>
    {
        public System.Int32 ID { get; set; }
        public System.Nullable<System.Int32> ID_Bundesland { get; set; }
        public System.Nullable<System.Int32> ID_Regierungsbezirk { get; set; }
        public System.Nullable<System.Int32> ID_Owner { get; set; }
        public System.Nullable<System.Int32> ID_Debitor { get; set; }
        public System.String Strasse { get; set; }
        public System.String Hausnr { get; set; }
        public System.String PLZ { get; set; }
        public System.String Ort { get; set; }
        public System.String EMail { get; set; }
        public System.String Mitgliedsnr { get; set; }
        public System.String Betriebsnr { get; set; }
        public System.Nullable<System.Int32> MRNR { get; set; }
        public System.String Telefon { get; set; }
        public System.String Mobil { get; set; }
        public System.String Vorname { get; set; }
        public System.String Nachname { get; set; }
        public System.String Anrede { get; set; }
        public System.String Firma { get; set; }
        public System.Nullable<System.Double> Flaeche { get; set; }
        public System.String Fax { get; set; }
        public System.String Ortsteil { get; set; }
        public System.Nullable<System.DateTime> erstelltAm { get; set; }
        public System.Nullable<System.Int32> erstelltDurch { get; set; }
        public System.Nullable<System.DateTime> geaendertAm { get; set; }
        public System.Nullable<System.Int32> geaenderDurch { get; set; }
        public System.Nullable<System.DateTime> geloeschtAm { get; set; }
        public System.Nullable<System.Int32> geloeschtDurch { get; set; }
        public System.Nullable<System.Int32> InvekosImport { get; set; }
        public System.Nullable<System.DateTime> InvekosImportAm { get; set; }
        public System.String Zuweisung { get; set; }
        public System.Nullable<System.Int32> MRFreigabe { get; set; }
    }
    
    /// <summary>
    /// This is a GET on the collection path, with every entity field available as a query-string
    /// parameter, plus size and page. There is no placeholder, so ID also comes from the query; as
    /// a non-nullable Int32 it is 0 when omitted. For
    /// /stm_betrieb/?PLZ=12345&amp;size=20&amp;page=2, the DTO holds PLZ "12345", size 20 and page
    /// 2, ID 0, and null in the other fields.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/", "GET", Summary="stm_BetriebAllRequest", Notes="Returns All stm_Betrieb Items ")]
    public class stm_BetriebAllRequest : ServiceStack.IReturn<System.Collections.Generic.List<stm_Betrieb>>
    {
        public System.Int32 ID { get; set; }
        public System.Nullable<System.Int32> ID_Bundesland { get; set; }
        public System.Nullable<System.Int32> ID_Regierungsbezirk { get; set; }
        public System.Nullable<System.Int32> ID_Owner { get; set; }
        public System.Nullable<System.Int32> ID_Debitor { get; set; }
        public System.String Strasse { get; set; }
        public System.String Hausnr { get; set; }
        public System.String PLZ { get; set; }
        public System.String Ort { get; set; }
        public System.String EMail { get; set; }
        public System.String Mitgliedsnr { get; set; }
        public System.String Betriebsnr { get; set; }
        public System.Nullable<System.Int32> MRNR { get; set; }
        public System.String Telefon { get; set; }
        public System.String Mobil { get; set; }
        public System.String Vorname { get; set; }
        public System.String Nachname { get; set; }
        public System.String Anrede { get; set; }
        public System.String Firma { get; set; }
        public System.Nullable<System.Double> Flaeche { get; set; }
        public System.String Fax { get; set; }
        public System.String Ortsteil { get; set; }
        public System.Nullable<System.DateTime> erstelltAm { get; set; }
        public System.Nullable<System.Int32> erstelltDurch { get; set; }
        public System.Nullable<System.DateTime> geaendertAm { get; set; }
        public System.Nullable<System.Int32> geaenderDurch { get; set; }
        public System.Nullable<System.DateTime> geloeschtAm { get; set; }
        public System.Nullable<System.Int32> geloeschtDurch { get; set; }
        public System.Nullable<System.Int32> InvekosImport { get; set; }
        public System.Nullable<System.DateTime> InvekosImportAm { get; set; }
        public System.String Zuweisung { get; set; }
        public System.Nullable<System.Int32> MRFreigabe { get; set; }
        /// <summary>
        /// size and page are nullable, so a request without them can be told apart from one asking
        /// for size 0 or page 0.
        /// </summary>
        public System.Nullable<System.Int32> size { get; set; }
        public System.Nullable<System.Int32> page { get; set; }
    }
    
    /// <summary>
    /// ID comes from the path. force is a nullable Boolean read from the query string, so it stays
    /// null unless ?force=true or ?force=false is given.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/{ID}", "DELETE", Summary="stm_BetriebDelete", Notes="Deletes a stm_Betrieb Item ")]
    public class stm_BetriebDelete : ServiceStack.IReturn<System.Boolean>
    {
        public System.Int32 ID { get; set; }
        public System.Nullable<System.Boolean> force { get; set; }
    }
    
    /// <summary>
    /// The literal candelete segment before {ID} gives three segments, against two for GET
    /// /stm_betrieb/{ID}, so the two routes never match the same URL.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/candelete/{ID}", "GET", Summary="stm_BetriebCanDelete", Notes="Check if stm_Betrieb can be deleted")]
    public class stm_BetriebCanDelete : ServiceStack.IReturn<System.Boolean>
    {
        public System.Int32 ID { get; set; }
    }
    
    /// <summary>
    /// This route has no properties, so nothing in the request selects or describes a Betrieb, yet
    /// it returns an stm_Betrieb. Its path has the shape of /stm_betrieb/{ID}, but those routes use
    /// GET, PUT, PATCH and DELETE. The only other POST, /stm_betrieb/, has one segment fewer, so no
    /// other route here accepts POST /stm_betrieb/initbetrieb.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/initbetrieb", "POST", Summary="InitBetrieb", Notes="")]
    public class InitBetrieb : ServiceStack.IReturn<stm_Betrieb>
    {
    }
    
    /// <summary>
    /// Addresses are nested under a Betrieb, and both ID_Betrieb and ID come from the path. For
    /// example, /stm_betrieb/5/adresse/9 gives ID_Betrieb 5 and ID 9.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/{ID_Betrieb}/adresse/{ID}", "GET", Summary="stm_Betrieb_AdresseIdRequest", Notes="Returns stm_Betrieb_Adresse Item by {ID}")]
    public class stm_Betrieb_AdresseIdRequest : ServiceStack.IReturn<stm_Betrieb_Adresse>
    {
        public System.Int32 ID { get; set; }
        public System.Int32 ID_Betrieb { get; set; }
    }
    
    /// <summary>
    /// This insert runs under a parent: ID_Betrieb is taken from the path and the other fields from
    /// the body. ID and IstLieferadresse are non-nullable, so when omitted they arrive as 0 and
    /// false.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/{ID_Betrieb}/adresse", "POST", Summary="stm_Betrieb_AdresseInsert", Notes="Inserts a stm_Betrieb_Adresse Item ")]
    public class stm_Betrieb_AdresseInsert : ServiceStack.IReturn<stm_Betrieb_Adresse>
    {
        public System.Int32 ID { get; set; }
        public System.String Name { get; set; }
        public System.String Vorname { get; set; }
        public System.String Firma { get; set; }
        public System.String Strasse { get; set; }
        public System.String Plz { get; set; }
        public System.String Ort { get; set; }
        public System.String Anmerkung { get; set; }
        public System.Int32 ID_Betrieb { get; set; }
        public System.Boolean IstLieferadresse { get; set; }
        public System.Nullable<System.DateTime> erstelltAm { get; set; }
        public System.Nullable<System.Int32> erstelltDurch { get; set; }
        public System.Nullable<System.DateTime> geaendertAm { get; set; }
        public System.Nullable<System.Int32> geaendertDurch { get; set; }
        public System.Nullable<System.DateTime> geloeschtAm { get; set; }
        public System.Nullable<System.Int32> geloeschtDurch { get; set; }
    }
    
    /// <summary>
    /// This full update is addressed by both path values. It has the same property set as the
    /// insert and the patch, so the verb chooses the behaviour.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/{ID_Betrieb}/adresse/{ID}", "PUT", Summary="stm_Betrieb_AdresseUpdate", Notes="Updates a stm_Betrieb_Adresse Item ")]
    public class stm_Betrieb_AdresseUpdate : ServiceStack.IReturn<stm_Betrieb_Adresse>
    {
        public System.Int32 ID { get; set; }
        public System.String Name { get; set; }
        public System.String Vorname { get; set; }
        public System.String Firma { get; set; }
        public System.String Strasse { get; set; }
        public System.String Plz { get; set; }
        public System.String Ort { get; set; }
        public System.String Anmerkung { get; set; }
        public System.Int32 ID_Betrieb { get; set; }
        public System.Boolean IstLieferadresse { get; set; }
        public System.Nullable<System.DateTime> erstelltAm { get; set; }
        public System.Nullable<System.Int32> erstelltDurch { get; set; }
        public System.Nullable<System.DateTime> geaendertAm { get; set; }
        public System.Nullable<System.Int32> geaendertDurch { get; set; }
        public System.Nullable<System.DateTime> geloeschtAm { get; set; }
        public System.Nullable<System.Int32> geloeschtDurch { get; set; }
    }
    
    /// <summary>
    /// Unlike the nullable fields in the stm_Betrieb patch DTO, IstLieferadresse here is a
    /// non-nullable Boolean. A PATCH body that omits it still yields false rather than null.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/{ID_Betrieb}/adresse/{ID}", "PATCH", Summary="stm_Betrieb_AdressePartialUpdate", Notes="Partially Updates a stm_Betrieb_Adresse Item ")]
    public class stm_Betrieb_AdressePartialUpdate : ServiceStack.IReturn<stm_Betrieb_Adresse>
    {
        public System.Int32 ID { get; set; }
        public System.String Name { get; set; }
        public System.String Vorname { get; set; }
        public System.String Firma { get; set; }
        public System.String Strasse { get; set; }
        public System.String Plz { get; set; }
        public System.String Ort { get; set; }
        public System.String Anmerkung { get; set; }
        public System.Int32 ID_Betrieb { get; set; }
        public System.Boolean IstLieferadresse { get; set; }
        public System.Nullable<System.DateTime> erstelltAm { get; set; }
        public System.Nullable<System.Int32> erstelltDurch { get; set; }
        public System.Nullable<System.DateTime> geaendertAm { get; set; }
        public System.Nullable<System.Int32> geaendertDurch { get; set; }
        public System.Nullable<System.DateTime> geloeschtAm { get; set; }
        public System.Nullable<System.Int32> geloeschtDurch { get; set; }
    }
    
    /// <summary>
    /// This list is scoped to one parent: ID_Betrieb comes from the path, and every other field
    /// plus size and page come from the query string. A query without ID or IstLieferadresse still
    /// reads as ID 0 and IstLieferadresse false. The other fields, and size and page, are null when
    /// absent.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/{ID_Betrieb}/adresse", "GET", Summary="stm_Betrieb_AdresseAllRequest", Notes="Returns All stm_Betrieb_Adresse Items ")]
    public class stm_Betrieb_AdresseAllRequest : ServiceStack.IReturn<System.Collections.Generic.List<stm_Betrieb_Adresse>>
    {
        public System.Int32 ID { get; set; }
        public System.String Name { get; set; }
        public System.String Vorname { get; set; }
        public System.String Firma { get; set; }
        public System.String Strasse { get; set; }
        public System.String Plz { get; set; }
        public System.String Ort { get; set; }
        public System.String Anmerkung { get; set; }
        public System.Int32 ID_Betrieb { get; set; }
        public System.Boolean IstLieferadresse { get; set; }
        public System.Nullable<System.DateTime> erstelltAm { get; set; }
        public System.Nullable<System.Int32> erstelltDurch { get; set; }
        public System.Nullable<System.DateTime> geaendertAm { get; set; }
        public System.Nullable<System.Int32> geaendertDurch { get; set; }
        public System.Nullable<System.DateTime> geloeschtAm { get; set; }
        public System.Nullable<System.Int32> geloeschtDurch { get; set; }
        public System.Nullable<System.Int32> size { get; set; }
        public System.Nullable<System.Int32> page { get; set; }
    }
    
    /// <summary>
    /// Both IDs come from the path. The optional force flag comes from the query string and stays
    /// null unless given.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/{ID_Betrieb}/adresse/{ID}", "DELETE", Summary="stm_Betrieb_AdresseDelete", Notes="Deletes a stm_Betrieb_Adresse Item ")]
    public class stm_Betrieb_AdresseDelete : ServiceStack.IReturn<System.Boolean>
    {
        public System.Int32 ID { get; set; }
        public System.Nullable<System.Boolean> force { get; set; }
        public System.Int32 ID_Betrieb { get; set; }
    }
    
    /// <summary>
    /// This path has five segments, against four for the by-ID address routes, so the literal
    /// candelete segment keeps this GET apart from GET /stm_betrieb/{ID_Betrieb}/adresse/{ID}.
    /// </summary>
    [ServiceStack.Route ("/stm_betrieb/{ID_Betrieb}/adresse/candelete/{ID}", "GET", Summary="stm_Betrieb_AdresseCanDelete", Notes="Check if stm_Betrieb_Adresse can be deleted")]
    public class stm_Betrieb_AdresseCanDelete : ServiceStack.IReturn<System.Boolean>
    {
        public System.Int32 ID { get; set; }
        public System.Int32 ID_Betrieb { get; set; }
    }
    
    /// <summary>
    /// This route reads one stm_Users by the Int32 ID in the path. PUT, PATCH and DELETE on the
    /// same path bind to their own DTOs by verb.
    /// </summary>
    [ServiceStack.Route ("/stm_users/{ID}", "GET", Summary="stm_UsersIdRequest", Notes="Returns stm_Users Item by {ID}")]
    public class stm_UsersIdRequest : ServiceStack.IReturn<stm_Users>
    {
        public System.Int32 ID { get; set; }
    }
    
    /// <summary>
    /// A POST to the collection path has no placeholder, so all fields, including ID, come from the
    /// body. ID is 0 when omitted, and the nullable and string fields are null.
    /// </summary>
    [ServiceStack.Route ("/stm_users/", "POST", Summary="stm_UsersInsert", Notes="Inserts a stm_Users Item ")]
    public class stm_UsersInsert : ServiceStack.IReturn<stm_Users>
    {
        public System.Int32 ID { get; set; }
        public System.Nullable<System.Int32> SYTERIO_User_ID { get; set; }
        public System.String Anrede { get; set; }
        public System.String Vorname { get; set; }
        public System.String Nachname { get; set; }
        public System.String Email { get; set; }
        public System.String Mitgliedsnr { get; set; }
        public System.Nullable<System.DateTime> Geburtsdatum { get; set; }
        public System.String Ring { get; set; }
        public System.String Mitgliedschaft { get; set; }
        public System.Nullable<System.Int32> Bestaetigung { get; set; }
        public System.Nullable<System.Int32> KundenVerifikation { get; set; }
        public System.String MagentoGruppe { get; set; }
        public System.String Steuernummer { get; set; }
        public System.String UnternehmensTyp { get; set; }
        public System.String UnternehmensPosition { get; set; }
        /// <summary>
        /// HatBankdaten is a nullable Int16, not a Boolean, so a sent value is a number and an
        /// absent one is null.
        /// </summary>
        public System.Nullable<System.Int16> HatBankdaten { get; set; }
        /// <summary>
        /// access_token and refresh_token are plain string properties like the rest. They travel
        /// wherever the other fields do: in the body for POST, PUT and PATCH, and in the query
        /// string for the GET list.
        /// </summary>
        public System.String access_token { get; set; }
        public System.String refresh_token { get; set; }
        public System.String MRNR { get; set; }
    }
    
    /// <summary>
    /// ID is bound from the path. The property set is the same as in the insert and patch DTOs, so
    /// the PUT verb marks this as the full update.
    /// </summary>
    [ServiceStack.Route ("/stm_users/{ID}", "PUT", Summary="stm_UsersUpdate", Notes="Updates a stm_Users Item ")]
    public class stm_UsersUpdate : ServiceStack.IReturn<stm_Users>
    {
        public System.Int32 ID { get; set; }
        public System.Nullable<System.Int32> SYTERIO_User_ID { get; set; }
        public System.String Anrede { get; set; }
        public System.String Vorname { get; set; }
        public System.String Nachname { get; set; }
        public System.String Email { get; set; }
        public System.String Mitgliedsnr { get; set; }
        public System.Nullable<System.DateTime> Geburtsdatum { get; set; }
        public System.String Ring { get; set; }
        public System.String Mitgliedschaft { get; set; }
        public System.Nullable<System.Int32> Bestaetigung { get; set; }
        public System.Nullable<System.Int32> KundenVerifikation { get; set; }
        public System.String MagentoGruppe { get; set; }
        public System.String Steuernummer { get; set; }
        public System.String UnternehmensTyp { get; set; }
        public System.String UnternehmensPosition { get; set; }
        public System.Nullable<System.Int16> HatBankdaten { get; set; }
        public System.String access_token { get; set; }
        public System.String refresh_token { get; set; }
        public System.String MRNR { get; set; }
    }
    
    /// <summary>
    /// This PATCH has the same fields as the PUT. Unsent strings and nullable fields arrive as
    /// null, while ID comes from the path.
    /// </summary>
    [ServiceStack.Route ("/stm_users/{ID}", "PATCH", Summary="stm_UsersPartialUpdate", Notes="Partially Updates a stm_Users Item ")]
    public class stm_UsersPartialUpdate : ServiceStack.IReturn<stm_Users>
    {
        public System.Int32 ID { get; set; }
        public System.Nullable<System.Int32> SYTERIO_User_ID { get; set; }
        public System.String Anrede { get; set; }
        public System.String Vorname { get; set; }
        public System.String Nachname { get; set; }
        public System.String Email { get; set; }
        public System.String Mitgliedsnr { get; set; }
        public System.Nullable<System.DateTime> Geburtsdatum { get; set; }
        public System.String Ring { get; set; }
        public System.String Mitgliedschaft { get; set; }
        public System.Nullable<System.Int32> Bestaetigung { get; set; }
        public System.Nullable<System.Int32> KundenVerifikation { get; set; }
        public System.String MagentoGruppe { get; set; }
        public System.String Steuernummer { get; set; }
        public System.String UnternehmensTyp { get; set; }
        public System.String UnternehmensPosition { get; set; }
        public System.Nullable<System.Int16> HatBankdaten { get; set; }
        public System.String access_token { get; set; }
        public System.String refresh_token { get; set; }
        public System.String MRNR { get; set; }
    }
    
    /// <summary>
    /// Each stm_Users field is an optional query filter, alongside size and page. ID has no
    /// placeholder, so it is read from the query and is 0 when omitted. The nullable filters and
    /// the paging values are null when omitted.
    /// </summary>
    [ServiceStack.Route ("/stm_users/", "GET", Summary="stm_UsersAllRequest", Notes="Returns All stm_Users Items ")]
    public class stm_UsersAllRequest : ServiceStack.IReturn<System.Collections.Generic.List<stm_Users>>
    {
        public System.Int32 ID { get; set; }
        public System.Nullable<System.Int32> SYTERIO_User_ID { get; set; }
        public System.String Anrede { get; set; }
        public System.String Vorname { get; set; }
        public System.String Nachname { get; set; }
        public System.String Email { get; set; }
        public System.String Mitgliedsnr { get; set; }
        public System.Nullable<System.DateTime> Geburtsdatum { get; set; }
        public System.String Ring { get; set; }
        public System.String Mitgliedschaft { get; set; }
        public System.Nullable<System.Int32> Bestaetigung { get; set; }
        public System.Nullable<System.Int32> KundenVerifikation { get; set; }
        public System.String MagentoGruppe { get; set; }
        public System.String Steuernummer { get; set; }
        public System.String UnternehmensTyp { get; set; }
        public System.String UnternehmensPosition { get; set; }
        public System.Nullable<System.Int16> HatBankdaten { get; set; }
        public System.String access_token { get; set; }
        public System.String refresh_token { get; set; }
        public System.String MRNR { get; set; }
        public System.Nullable<System.Int32> size { get; set; }
        public System.Nullable<System.Int32> page { get; set; }
    }
    
    /// <summary>
    /// force is null unless the query string sets it. ID comes from the path.
    /// </summary>
    [ServiceStack.Route ("/stm_users/{ID}", "DELETE", Summary="stm_UsersDelete", Notes="Deletes a stm_Users Item ")]
    public class stm_UsersDelete : ServiceStack.IReturn<System.Boolean>
    {
        public System.Int32 ID { get; set; }
        public System.Nullable<System.Boolean> force { get; set; }
    }
    
    /// <summary>
    /// This candelete path has three segments, one more than GET /stm_users/{ID}, so the two routes
    /// never match the same URL.
    /// </summary>
    [ServiceStack.Route ("/stm_users/candelete/{ID}", "GET", Summary="stm_UsersCanDelete", Notes="Check if stm_Users can be deleted")]
    public class stm_UsersCanDelete : ServiceStack.IReturn<System.Boolean>
    {
        public System.Int32 ID { get; set; }
    }

    /// <summary>
    /// This GET has the same two-segment shape as GET /stm_users/{ID}. ServiceStack ranks a literal
    /// segment match above a variable one, which sends this URL here rather than to
    /// stm_UsersIdRequest. The DTO has no properties, so nothing in the request names the user
    /// whose UserCompleteData comes back.
    /// </summary>
    [ServiceStack.Route ("/stm_users/user_data/", "GET", Summary="UserDataRequest", Notes="Gets user data.")]
    public class UserDataRequest : ServiceStack.IReturn<UserCompleteData>
    {
    }
}
