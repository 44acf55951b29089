/*
 * Wraps a remote SOAP service behind typed methods. Each call packs its arguments into an object
 * array and passes that array, with the operation name, to the inherited Invoke or BeginInvoke. It
 * then casts the first element of the returned array back to the declared type. The only state
 * shared between calls lives in the base protocol class, chiefly Url, which the constructor sets
 * from a default or from the configuration file. Search calls take a SearchData in and hand a new
 * one back, so the caller must carry search state from one call to the next. Every asynchronous
 * pair needs End to be called with the IAsyncResult that its Begin returned.
 */
namespace LORVIRA.Wiser.WebServicesUtil {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Description;


    /// <summary>
    /// Step-through and the designer category affect only the debugger and the designer. The
    /// binding attribute names the binding and XML namespace, and every SoapDocumentMethod below
    /// repeats that namespace in its action, request and response settings. Changing the namespace
    /// therefore means changing it in all of them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WiserSoap", Namespace="http://wiser.services.example/webservices")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubstanceGroup[]))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(object[]))]
    public class Wiser : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Picks the endpoint for this instance. The local address is assigned first, so it stays
        /// in force whenever config.xml is absent. Only when File.Exists finds the file does the
        /// constructor read the "WebServices URI" setting and replace Url with it.
        /// </summary>
        public Wiser() {
            this.Url = "http://localhost/WiserService/Wiser.asmx";
            // Any failure while checking for the file or reading the setting is rethrown as a
            // general Exception. This includes an InvalidCastException if the stored value is not
            // a string. The original exception is kept as InnerException, and the constructor
            // fails as a whole, so no instance is returned.
            try {
                if (System.IO.File.Exists(
                            AppPaths.ResolveAppRelativePath( "config.xml" )))
                {
                    // The value stored under this exact key, spaces included, becomes the endpoint
                    // for every later call unless the caller assigns Url again.
                    this.Url = ( string ) LORVIRA.Wiser.Common.Util.ConfigurationSettings.AppSettings[
                        "WebServices URI"];
                }
            }
            catch ( Exception e) {
                throw new Exception( "Error retrieving configuration data from WiserProxy!", e );
            }
        }
        
        /// <summary>
        /// Document/literal wrapped style means the request is one element named after the
        /// operation, in the service namespace. Here that element has no children because the
        /// argument array is empty. The single child of the response wrapper becomes results[0].
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetVersion", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetVersion() {
            // Invoke blocks until the response arrives, and it throws a SoapException when the
            // service returns a fault. The return value sits in results[0]; any out parameters
            // would follow it in the array.
            object[] results = this.Invoke("GetVersion", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same call without blocking. The callback, if one is given, runs once the
        /// response is in, and asyncState reaches it through IAsyncResult.AsyncState.
        /// </summary>
        public System.IAsyncResult BeginGetVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersion", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult from BeginGetVersion. EndInvoke waits if the call is
        /// still running and rethrows any error the call raised, so failures surface here rather
        /// than in Begin.
        /// </summary>
        public string EndGetVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// A separate operation from GetVersion, with its own SOAP action. The string is passed
        /// through unchanged, and a null in results[0] casts to a null string without error.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetDatabaseVersion", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDatabaseVersion() {
            object[] results = this.Invoke("GetDatabaseVersion", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDatabaseVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDatabaseVersion", new object[0], callback, asyncState);
        }
        
        public string EndGetDatabaseVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The serializer builds a Profile[] from the wrapped response, and results[0] holds it. If
        /// the response omits the element, the value is null, and the cast passes that null
        /// through. Profile is also the type that GetMenuItems and GetAllMenuItems take as their
        /// second argument.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetProfiles", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Profile[] GetProfiles() {
            object[] results = this.Invoke("GetProfiles", new object[0]);
            return ((Profile[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetProfiles(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProfiles", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Ends the asynchronous profile fetch. The array it returns is the one the serializer
        /// built from that response, not one shared with any earlier call.
        /// </summary>
        public Profile[] EndGetProfiles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Profile[])(results[0]));
        }
        
        /// <summary>
        /// Fetches the disclaimer text as a single string. Like the other string calls, it returns
        /// a null rather than throwing when the response carries no value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetDisclaimer", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDisclaimer() {
            object[] results = this.Invoke("GetDisclaimer", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDisclaimer(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDisclaimer", new object[0], callback, asyncState);
        }
        
        public string EndGetDisclaimer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The service's integer arrives boxed in results[0] and is unboxed by the cast. For
        /// example, a response of 1250 becomes the int 1250. Unboxing a null throws
        /// NullReferenceException, so unlike the string and array calls this one cannot pass an
        /// absent value through.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/NumSubstances", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int NumSubstances() {
            object[] results = this.Invoke("NumSubstances", new object[0]);
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginNumSubstances(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("NumSubstances", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Applies the same unboxing cast as NumSubstances, so an absent value throws here rather
        /// than in BeginNumSubstances.
        /// </summary>
        public int EndNumSubstances(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Arguments travel in the order index, num, sortOrder, matching the parameter list that
        /// the serializer reads from this method's signature. Reordering the array would send wrong
        /// values or throw. For GetSubstances(100, 25, order), the request carries index 100, num
        /// 25, and the enum member's name as text.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetSubstances", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DisplaySubstance[] GetSubstances(int index, int num, SubstanceSortOrder sortOrder) {
            object[] results = this.Invoke("GetSubstances", new object[] {
                        index,
                        num,
                        sortOrder});
            return ((DisplaySubstance[])(results[0]));
        }
        
        /// <summary>
        /// The array must match the synchronous GetSubstances entry for entry, because BeginInvoke
        /// serializes it using the metadata found under that name.
        /// </summary>
        public System.IAsyncResult BeginGetSubstances(int index, int num, SubstanceSortOrder sortOrder, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSubstances", new object[] {
                        index,
                        num,
                        sortOrder}, callback, asyncState);
        }
        
        /// <summary>
        /// The returned DisplaySubstance array is newly built from the response. Its items are the
        /// type that GetSubstanceByDisplaySubstance accepts.
        /// </summary>
        public DisplaySubstance[] EndGetSubstances(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DisplaySubstance[])(results[0]));
        }
        
        /// <summary>
        /// The count is requested for one sort order. This class stores nothing between calls, so
        /// keeping that order the same as the one given to GetSubstances is left to the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/DisplaySubstanceCount", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DisplaySubstanceCount(SubstanceSortOrder sortOrder) {
            object[] results = this.Invoke("DisplaySubstanceCount", new object[] {
                        sortOrder});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginDisplaySubstanceCount(SubstanceSortOrder sortOrder, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DisplaySubstanceCount", new object[] {
                        sortOrder}, callback, asyncState);
        }
        
        public int EndDisplaySubstanceCount(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The whole DisplaySubstance is serialized into the request, not just a key, so every
        /// field the serializer writes reaches the service. The Substance returned is a new object
        /// built from the response; the argument is left as it was.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetSubstanceByDisplaySubstance", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Substance GetSubstanceByDisplaySubstance(DisplaySubstance ds) {
            object[] results = this.Invoke("GetSubstanceByDisplaySubstance", new object[] {
                        ds});
            return ((Substance)(results[0]));
        }
        
        public System.IAsyncResult BeginGetSubstanceByDisplaySubstance(DisplaySubstance ds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSubstanceByDisplaySubstance", new object[] {
                        ds}, callback, asyncState);
        }
        
        public Substance EndGetSubstanceByDisplaySubstance(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Substance)(results[0]));
        }
        
        /// <summary>
        /// Sends the search text and sort order, in that order, and returns the service's integer
        /// unchanged. No range check is made, so whatever integer the service sends, a negative one
        /// included, reaches the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/SearchForSubstanceIndex", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SearchForSubstanceIndex(string searchString, SubstanceSortOrder sortOrder) {
            object[] results = this.Invoke("SearchForSubstanceIndex", new object[] {
                        searchString,
                        sortOrder});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Keeps the same argument order as the synchronous call, with the text first and the sort
        /// order second.
        /// </summary>
        public System.IAsyncResult BeginSearchForSubstanceIndex(string searchString, SubstanceSortOrder sortOrder, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchForSubstanceIndex", new object[] {
                        searchString,
                        sortOrder}, callback, asyncState);
        }
        
        public int EndSearchForSubstanceIndex(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The return attribute declares the array's items not nillable. That declaration has to
        /// agree with how the service describes this response for the items to deserialize. The
        /// Substance and the Profile both go out as fully serialized objects.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetMenuItems", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SimpleMenuItem[] GetMenuItems(Substance s, Profile profile) {
            object[] results = this.Invoke("GetMenuItems", new object[] {
                        s,
                        profile});
            return ((SimpleMenuItem[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetMenuItems(Substance s, Profile profile, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMenuItems", new object[] {
                        s,
                        profile}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the menu array that the serializer built, under the same not-nillable item rule
        /// as the synchronous GetMenuItems.
        /// </summary>
        public SimpleMenuItem[] EndGetMenuItems(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SimpleMenuItem[])(results[0]));
        }
        
        /// <summary>
        /// Has the same signature and return attribute as GetMenuItems, but it is a separate
        /// operation with its own SOAP action. What differs between the two lists is decided by the
        /// service.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetAllMenuItems", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SimpleMenuItem[] GetAllMenuItems(Substance s, Profile profile) {
            object[] results = this.Invoke("GetAllMenuItems", new object[] {
                        s,
                        profile});
            return ((SimpleMenuItem[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllMenuItems(Substance s, Profile profile, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllMenuItems", new object[] {
                        s,
                        profile}, callback, asyncState);
        }
        
        public SimpleMenuItem[] EndGetAllMenuItems(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SimpleMenuItem[])(results[0]));
        }
        
        /// <summary>
        /// A SimpleMenuItem from GetMenuItems or GetAllMenuItems fits here by type. The result is a
        /// plain string array, and this client adds no structure to it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetDataElements", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetDataElements(Substance s, SimpleMenuItem smi) {
            object[] results = this.Invoke("GetDataElements", new object[] {
                        s,
                        smi});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetDataElements(Substance s, SimpleMenuItem smi, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDataElements", new object[] {
                        s,
                        smi}, callback, asyncState);
        }
        
        public string[] EndGetDataElements(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Selects data by the catAbbrev string instead of a SimpleMenuItem, so no menu item needs
        /// to be fetched first to build the argument. The string is sent exactly as given, with no
        /// trimming or case change.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetDataElementsByCatAbbrev", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetDataElementsByCatAbbrev(Substance s, string catAbbrev) {
            object[] results = this.Invoke("GetDataElementsByCatAbbrev", new object[] {
                        s,
                        catAbbrev});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetDataElementsByCatAbbrev(Substance s, string catAbbrev, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDataElementsByCatAbbrev", new object[] {
                        s,
                        catAbbrev}, callback, asyncState);
        }
        
        public string[] EndGetDataElementsByCatAbbrev(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Unlike the two calls above, this one takes no Substance. The arguments go in the order
        /// catAbbrev, sortOrder, searchString. That differs from SearchForSubstanceIndex, where the
        /// search text comes first, so argument lists cannot simply be copied between the two.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetDataElementsByIdentifier", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetDataElementsByIdentifier(string catAbbrev, SubstanceSortOrder sortOrder, string searchString) {
            object[] results = this.Invoke("GetDataElementsByIdentifier", new object[] {
                        catAbbrev,
                        sortOrder,
                        searchString});
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Keeps the three arguments in the same order as the synchronous call, ahead of the
        /// callback and state.
        /// </summary>
        public System.IAsyncResult BeginGetDataElementsByIdentifier(string catAbbrev, SubstanceSortOrder sortOrder, string searchString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDataElementsByIdentifier", new object[] {
                        catAbbrev,
                        sortOrder,
                        searchString}, callback, asyncState);
        }
        
        public string[] EndGetDataElementsByIdentifier(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// This is the first of three parameterless calls that return SearchSubject arrays; the
        /// other two return the symptom and NFPA lists. A subject from any of them has the type
        /// that GetSearchItemsForSubject and GetSearchGroupedResults accept.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetPropertySearchSubjects", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SearchSubject[] GetPropertySearchSubjects() {
            object[] results = this.Invoke("GetPropertySearchSubjects", new object[0]);
            return ((SearchSubject[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetPropertySearchSubjects(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPropertySearchSubjects", new object[0], callback, asyncState);
        }
        
        public SearchSubject[] EndGetPropertySearchSubjects(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchSubject[])(results[0]));
        }
        
        /// <summary>
        /// Same request shape as the property-subject call, under its own operation name and SOAP
        /// action.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetSymptomSearchSubjects", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SearchSubject[] GetSymptomSearchSubjects() {
            object[] results = this.Invoke("GetSymptomSearchSubjects", new object[0]);
            return ((SearchSubject[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetSymptomSearchSubjects(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSymptomSearchSubjects", new object[0], callback, asyncState);
        }
        
        public SearchSubject[] EndGetSymptomSearchSubjects(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchSubject[])(results[0]));
        }
        
        /// <summary>
        /// Third of the subject-list calls. The name is used as it stands in both the operation
        /// name and the SOAP action, so they must keep matching the service.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetNFPASearchSubjects", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SearchSubject[] GetNFPASearchSubjects() {
            object[] results = this.Invoke("GetNFPASearchSubjects", new object[0]);
            return ((SearchSubject[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetNFPASearchSubjects(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetNFPASearchSubjects", new object[0], callback, asyncState);
        }
        
        public SearchSubject[] EndGetNFPASearchSubjects(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchSubject[])(results[0]));
        }
        
        /// <summary>
        /// The SearchData returned here is the starting value for the calls below. SearchByItems,
        /// RemoveSearchItems, RemoveSubstance and ReinsertSubstance each return a replacement. This
        /// client stores none of them, so reusing an older SearchData instead of the latest one
        /// sends the older state.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetInitialSearchData", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SearchData GetInitialSearchData() {
            object[] results = this.Invoke("GetInitialSearchData", new object[0]);
            return ((SearchData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetInitialSearchData(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetInitialSearchData", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// The SearchData returned here is newly deserialized, so later search calls must be given
        /// this object rather than one fetched earlier.
        /// </summary>
        public SearchData EndGetInitialSearchData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchData)(results[0]));
        }
        
        /// <summary>
        /// Both the current SearchData and the chosen subject are serialized, in that order. The
        /// SearchData is not returned, so this call produces no new search state to carry forward.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetSearchItemsForSubject", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SearchItem[] GetSearchItemsForSubject(SearchData searchData, SearchSubject selectedSubject) {
            object[] results = this.Invoke("GetSearchItemsForSubject", new object[] {
                        searchData,
                        selectedSubject});
            return ((SearchItem[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetSearchItemsForSubject(SearchData searchData, SearchSubject selectedSubject, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSearchItemsForSubject", new object[] {
                        searchData,
                        selectedSubject}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the items for the subject passed to BeginGetSearchItemsForSubject. Nothing links
        /// the result back to that subject except the caller's own record of it.
        /// </summary>
        public SearchItem[] EndGetSearchItemsForSubject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchItem[])(results[0]));
        }
        
        /// <summary>
        /// One request carrying only the SearchData. Like the menu arrays, the items of the
        /// returned array are declared not nillable.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetSearchSubjectsAndItems", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SearchSubjectsAndItems[] GetSearchSubjectsAndItems(SearchData searchData) {
            object[] results = this.Invoke("GetSearchSubjectsAndItems", new object[] {
                        searchData});
            return ((SearchSubjectsAndItems[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetSearchSubjectsAndItems(SearchData searchData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSearchSubjectsAndItems", new object[] {
                        searchData}, callback, asyncState);
        }
        
        public SearchSubjectsAndItems[] EndGetSearchSubjectsAndItems(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchSubjectsAndItems[])(results[0]));
        }
        
        /// <summary>
        /// The SearchItem array is sent whole and in the caller's order, after the SearchData. The
        /// returned SearchData is a separate object built from the response, and the argument
        /// passed in is not modified.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/SearchByItems", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SearchData SearchByItems(SearchData searchData, SearchItem[] searchItems) {
            object[] results = this.Invoke("SearchByItems", new object[] {
                        searchData,
                        searchItems});
            return ((SearchData)(results[0]));
        }
        
        public System.IAsyncResult BeginSearchByItems(SearchData searchData, SearchItem[] searchItems, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchByItems", new object[] {
                        searchData,
                        searchItems}, callback, asyncState);
        }
        
        /// <summary>
        /// This is where the updated SearchData arrives on the asynchronous path. Until the caller
        /// stores it, the next search call would send the previous state.
        /// </summary>
        public SearchData EndSearchByItems(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchData)(results[0]));
        }
        
        /// <summary>
        /// Mirrors SearchByItems, with the same argument order and return type. The returned
        /// SearchData takes over from the one passed in.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/RemoveSearchItems", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SearchData RemoveSearchItems(SearchData searchData, SearchItem[] searchItems) {
            object[] results = this.Invoke("RemoveSearchItems", new object[] {
                        searchData,
                        searchItems});
            return ((SearchData)(results[0]));
        }
        
        public System.IAsyncResult BeginRemoveSearchItems(SearchData searchData, SearchItem[] searchItems, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveSearchItems", new object[] {
                        searchData,
                        searchItems}, callback, asyncState);
        }
        
        public SearchData EndRemoveSearchItems(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchData)(results[0]));
        }
        
        /// <summary>
        /// Here the sort order is named sortBy. Results come back as full Substance objects rather
        /// than the DisplaySubstance type that GetSubstances pages through.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetSearchResults", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Substance[] GetSearchResults(SearchData searchData, SubstanceSortOrder sortBy) {
            object[] results = this.Invoke("GetSearchResults", new object[] {
                        searchData,
                        sortBy});
            return ((Substance[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetSearchResults(SearchData searchData, SubstanceSortOrder sortBy, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSearchResults", new object[] {
                        searchData,
                        sortBy}, callback, asyncState);
        }
        
        public Substance[] EndGetSearchResults(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Substance[])(results[0]));
        }
        
        /// <summary>
        /// The three arguments go in the order searchData, subjectGroupBy, sortBy. The return type
        /// is the same array type that the class-level XmlInclude names for the serializer.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetSearchGroupedResults", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SubstanceGroup[] GetSearchGroupedResults(SearchData searchData, SearchSubject subjectGroupBy, SubstanceSortOrder sortBy) {
            object[] results = this.Invoke("GetSearchGroupedResults", new object[] {
                        searchData,
                        subjectGroupBy,
                        sortBy});
            return ((SubstanceGroup[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetSearchGroupedResults(SearchData searchData, SearchSubject subjectGroupBy, SubstanceSortOrder sortBy, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSearchGroupedResults", new object[] {
                        searchData,
                        subjectGroupBy,
                        sortBy}, callback, asyncState);
        }
        
        /// <summary>
        /// The grouped array comes back as built from the response. An absent element gives null,
        /// which the cast passes through.
        /// </summary>
        public SubstanceGroup[] EndGetSearchGroupedResults(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SubstanceGroup[])(results[0]));
        }
        
        /// <summary>
        /// Takes the current SearchData and one Substance and returns a new SearchData. For a
        /// removal followed by a reinsert, the SearchData returned by the removal has to be passed
        /// into ReinsertSubstance, or the second call is sent the older state.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/RemoveSubstance", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SearchData RemoveSubstance(SearchData searchData, Substance substance) {
            object[] results = this.Invoke("RemoveSubstance", new object[] {
                        searchData,
                        substance});
            return ((SearchData)(results[0]));
        }
        
        public System.IAsyncResult BeginRemoveSubstance(SearchData searchData, Substance substance, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveSubstance", new object[] {
                        searchData,
                        substance}, callback, asyncState);
        }
        
        public SearchData EndRemoveSubstance(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchData)(results[0]));
        }
        
        /// <summary>
        /// Same argument order and return type as RemoveSubstance. Only the operation name and the
        /// SOAP action differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/ReinsertSubstance", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SearchData ReinsertSubstance(SearchData searchData, Substance substance) {
            object[] results = this.Invoke("ReinsertSubstance", new object[] {
                        searchData,
                        substance});
            return ((SearchData)(results[0]));
        }
        
        public System.IAsyncResult BeginReinsertSubstance(SearchData searchData, Substance substance, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReinsertSubstance", new object[] {
                        searchData,
                        substance}, callback, asyncState);
        }
        
        public SearchData EndReinsertSubstance(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchData)(results[0]));
        }
        
        /// <summary>
        /// Sends the whole Substance array together with the overwriteMode flag and returns the
        /// service's bool. A false result comes back as a value and is not thrown, while faults and
        /// transport errors still throw from Invoke. A null in results[0] would throw when the cast
        /// unboxes it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/SetIncidentSubstanceList", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetIncidentSubstanceList(Substance[] substances, bool overwriteMode) {
            object[] results = this.Invoke("SetIncidentSubstanceList", new object[] {
                        substances,
                        overwriteMode});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginSetIncidentSubstanceList(Substance[] substances, bool overwriteMode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetIncidentSubstanceList", new object[] {
                        substances,
                        overwriteMode}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the bool from the response, so a missing value throws here as it does in the
        /// synchronous call.
        /// </summary>
        public bool EndSetIncidentSubstanceList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Takes no arguments, so the list it returns is not supplied by this instance; it comes
        /// entirely from the service's response.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wiser.services.example/webservices/GetIncidentSubstanceList", RequestNamespace="http://wiser.services.example/webservices", ResponseNamespace="http://wiser.services.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Substance[] GetIncidentSubstanceList() {
            object[] results = this.Invoke("GetIncidentSubstanceList", new object[0]);
            return ((Substance[])(results[0]));
        }

        public System.IAsyncResult BeginGetIncidentSubstanceList(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIncidentSubstanceList", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginGetIncidentSubstanceList. Errors from that call
        /// are rethrown here, and the array, or a null, comes back as the serializer built it.
        /// </summary>
        public Substance[] EndGetIncidentSubstanceList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Substance[])(results[0]));
        }
    }
}
