/*
 * Builds one XML rule document at compile time by joining string constants. XmlString puts an
 * Original section and an InteractiveForms_1_0 section under a ProtocolXmlRules root. Each section
 * is a flat list of DefinedNode definitions. A definition names an element, plus a subType or an
 * entityFilter where names repeat, and gives its attributes with RequiredAttribute and
 * ValidationMode checks. It also gives RequiredNodes and OptionalNodes lists that refer to other
 * definitions by those same identifying attributes. The short constants are tag and attribute
 * pieces, while the long ones are finished definitions written out as literal text.
 */
using System;

namespace LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules
{
    internal static partial class RulesXml
    {
        #region private const strings

        /// <summary>
        /// Every operand is a const, so the compiler folds the whole document into a single
        /// literal. C# resolves const references regardless of declaration order, which lets
        /// OriginalXml and InteractiveFormsXml_1_0 be used here before they are declared. The
        /// Original section always comes before InteractiveForms_1_0, and the result stays
        /// well-formed only while each joined piece opens and closes its own tags.
        /// </summary>
        const string XmlString = "<ProtocolXmlRules>" + OriginalXml + InteractiveFormsXml_1_0 + "</ProtocolXmlRules>";

        /// <summary>
        /// These pieces set resultType to Fail, Warning or Pass, and each ends in a space so
        /// another attribute piece can follow directly. For example, X_A_RTp_Fail__ +
        /// X_A_Chk_HasVl_ gives resultType='Fail' check='HasValue' with a trailing space. Only Fail
        /// and Warning appear inside the finished definitions; the Pass text occurs nowhere else.
        /// </summary>
        const string X_A_RTp_Fail__ = "resultType='Fail' ";
        const string X_A_RTp_Warn__ = "resultType='Warning' ";
        const string X_A_RTp_Pass__ = "resultType='Pass' ";

        /// <summary>
        /// Pieces whose names end in Nc stop before the closing '&gt;' and keep a trailing space,
        /// so more attributes can still be added; on their own they are not complete tags. The
        /// matching close pieces are full end tags.
        /// </summary>
        const string X_N_Att_OpenNc = "<Attribute ";
        const string X_N_Att_Close_ = "</Attribute>";

        /// <summary>
        /// Every RequiredNodes list in both sections carries resultType='Fail', which is exactly
        /// the opening held in X_N_RqN_OpenF_. X_N_RqN_OpenNc leaves the tag open for a resultType
        /// to be appended.
        /// </summary>
        const string X_N_RqN_OpenNc = "<RequiredNodes ";
        const string X_N_RqN_OpenF_ = "<RequiredNodes resultType='Fail' >";
        const string X_N_RqN_Close_ = "</RequiredNodes>";

        /// <summary>
        /// OptionalNodes never carries attributes, so unlike RequiredNodes its opening tag is
        /// already complete.
        /// </summary>
        const string X_N_OpN_Open__ = "<OptionalNodes>";
        const string X_N_OpN_Close_ = "</OptionalNodes>";

        /// <summary>
        /// DefinedNode has two forms. A full definition holds Attribute and node-list children and
        /// ends with the close piece. A self-closing reference sits inside RequiredNodes or
        /// OptionalNodes and carries only name, subType or entityFilter.
        /// </summary>
        const string X_N_DfN_OpenNc = "<DefinedNode ";
        const string X_N_DfN_Close_ = "</DefinedNode>";

        /// <summary>
        /// AllowedDescendants appears only on the two protocol roots, protocol and
        /// lorvaraGatewayProtocol. Every other definition that sets descendantCheck uses
        /// AllowedChildren. Some set none at all, such as category, control, both Original column
        /// definitions, help, filter and caption.
        /// </summary>
        const string X_A_DcC_AllChd = "descendantCheck='AllowedChildren' ";
        const string X_A_DcC_AllDcn = "descendantCheck='AllowedDescendants' ";
        /// <summary>
        /// entityRoot='true' is set on both protocol roots, on category, control and every question
        /// definition in Original, and on tab, layoutPanel, layoutTable, every input and both
        /// controls in InteractiveForms_1_0. Child definitions such as option, filters, row,
        /// column, filter, help and the table column kinds do not set it.
        /// </summary>
        const string X_A_Dfn_IsRoot = "entityRoot='true' ";

        /// <summary>
        /// RequiredAttribute is always self-closing and carries only a resultType. Warning is used
        /// only for messageSchemaVersion on the two protocol roots; every other required attribute
        /// in the document uses Fail.
        /// </summary>
        const string X_N_RqA_OpenNc = "<RequiredAttribute ";
        const string X_N_RqA_OpenFC = "<RequiredAttribute resultType='Fail' />";
        const string X_N_RqA_OpenWC = "<RequiredAttribute resultType='Warning' />";

        /// <summary>
        /// ValidationMode is always self-closing. X_N_VMd_Close_ is the bare '/&gt;' terminator
        /// rather than an end tag, so it only fits after an opened ValidationMode and its
        /// attributes.
        /// </summary>
        const string X_N_VMd_OpenNc = "<ValidationMode ";
        const string X_N_VMd_Close_ = "/>";

        /// <summary>
        /// These are seventeen check values, one per kind of test a ValidationMode can name. Each
        /// keeps its trailing space so that allowedValues, userInputValue, otherAttr or
        /// siblingCheckOnlyWhen pieces can follow it.
        /// </summary>
        const string X_A_Chk_Dprct_ = "check='Deprecated' ";
        const string X_A_Chk_NotRc_ = "check='NotRecommended' ";
        const string X_A_Chk_HasVl_ = "check='HasValue' ";
        const string X_A_Chk_IsBol_ = "check='IsBoolean' ";
        const string X_A_Chk_IsNum_ = "check='IsNumeric' ";
        const string X_A_Chk_Sv____ = "check='IsSpecifiedValue' ";
        const string X_A_Chk_Ui____ = "check='IsUserInputValue' ";
        const string X_A_Chk_QIdAl_ = "check='IsQuestionIdAllowed' ";
        const string X_A_Chk_QIdUq_ = "check='IsQuestionIdUnique' ";
        const string X_A_Chk_Ovr___ = "check='OtherAttributeValueRequired' ";
        const string X_A_Chk_Ovo___ = "check='OtherAttributeValueOptional' ";
        const string X_A_Chk_PpoFd_ = "check='PrePopObjectField' ";
        const string X_A_Chk_PppFd_ = "check='PrePopPropertyField' ";
        const string X_A_Chk_PpoTb_ = "check='PrePopObjectTable' ";
        const string X_A_Chk_PppTb_ = "check='PrePopPropertyTable' ";
        const string X_A_Chk_CIdAl_ = "check='IsColumnIdAllowed' ";
        const string X_A_Chk_CIdUq_ = "check='IsColumnIdUnique' ";

        /// <summary>
        /// Each finished ValidationMode element equals opener + resultType + check + terminator.
        /// For example, X_N_VMd_OpenNc + X_A_RTp_Warn__ + X_A_Chk_Dprct_ + X_N_VMd_Close_ yields
        /// exactly the text of X_N_VMd_DprctW. The node definitions repeat this text literally and
        /// do not refer to these constants, so editing one of these constants leaves the literal
        /// copies inside the definitions unchanged.
        /// </summary>
        const string X_N_VMd_DprctW = "<ValidationMode resultType='Warning' check='Deprecated' />";
        const string X_N_VMd_NotRWm = "<ValidationMode resultType='Warning' check='NotRecommended' />";
        /// <summary>
        /// HasValue exists at both levels. Most attributes use Fail. Warning is used for name,
        /// region and version on the Original protocol root, messageSchemaVersion on both roots,
        /// text on the hidden question, and text and value on the Original option.
        /// </summary>
        const string X_N_VMd_HasVlF = "<ValidationMode resultType='Fail' check='HasValue' />";
        const string X_N_VMd_HasVlW = "<ValidationMode resultType='Warning' check='HasValue' />";
        const string X_N_VMd_IsBolF = "<ValidationMode resultType='Fail' check='IsBoolean' />";
        const string X_N_VMd_IsNumF = "<ValidationMode resultType='Fail' check='IsNumeric' />";
        /// <summary>
        /// allowedValues is a semicolon-separated list, and this one holds nine comparison names.
        /// Among the node definitions it sits only on the comparison attribute of filter, in both
        /// sections.
        /// </summary>
        const string X_N_VMd_SvCmpF = "<ValidationMode resultType='Fail' check='IsSpecifiedValue' allowedValues='equals;notequals;lessthan;atleast;morethan;atmost;days;pattern;notpattern' />";
        /// <summary>
        /// These are the two-value lists. referrer;registrar applies to the name attribute of the
        /// Original control node, left;above to location on caption, and horizontal;vertical to
        /// alignment on radioButtonInput.
        /// </summary>
        const string X_N_VMd_SvRfcF = "<ValidationMode resultType='Fail' check='IsSpecifiedValue' allowedValues='referrer;registrar' />";
        const string X_N_VMd_SvPosF = "<ValidationMode resultType='Fail' check='IsSpecifiedValue' allowedValues='left;above' />";
        const string X_N_VMd_SvAliF = "<ValidationMode resultType='Fail' check='IsSpecifiedValue' allowedValues='horizontal;vertical' />";
        /// <summary>
        /// IsUserInputValue names its source as '#' followed by the same attribute name the check
        /// sits on. For example, userInputValue='#schemaVersion' appears inside the schemaVersion
        /// attribute. All three forms are used only on the protocol roots.
        /// </summary>
        const string X_N_VMd_UiSvrF = "<ValidationMode resultType='Fail' check='IsUserInputValue' userInputValue='#schemaVersion' />";
        const string X_N_VMd_UiMstF = "<ValidationMode resultType='Fail' check='IsUserInputValue' userInputValue='#messageType' />";
        const string X_N_VMd_UiMsvF = "<ValidationMode resultType='Fail' check='IsUserInputValue' userInputValue='#messageSchemaVersion' />";
        /// <summary>
        /// Question id checks always come as a group: a Fail RequiredAttribute, then HasValue,
        /// IsQuestionIdAllowed and IsQuestionIdUnique. The group appears on all ten Original
        /// question subtypes and on textInput, dateInput, textAreaInput, dropDownInput,
        /// radioButtonInput, checkBoxInput and dataTableInput.
        /// </summary>
        const string X_N_VMd_QIdAlF = "<ValidationMode resultType='Fail' check='IsQuestionIdAllowed' />";
        const string X_N_VMd_QIdUqF = "<ValidationMode resultType='Fail' check='IsQuestionIdUnique' />";
        /// <summary>
        /// otherAttr holds one name=value pair, and each named attribute (id, readonly, mandatory)
        /// is also defined on the same question types. The Required form is used at Fail on no_chi
        /// with id=chi. The Optional forms are used at Warning on spellCheck with readonly=false
        /// and on userName with mandatory=true.
        /// </summary>
        const string X_N_VMd_OvrChF = "<ValidationMode resultType='Fail' check='OtherAttributeValueRequired' otherAttr='id=chi' />";
        const string X_N_VMd_OvoRoW = "<ValidationMode resultType='Warning' check='OtherAttributeValueOptional' otherAttr='readonly=false' />";
        const string X_N_VMd_OvoMdW = "<ValidationMode resultType='Warning' check='OtherAttributeValueOptional' otherAttr='mandatory=true' />";
        /// <summary>
        /// The pre-pop checks come in Field and Table variants. Field checks sit on plain questions
        /// and inputs. For tables, the object check uses the Table variant on the table question or
        /// dataTableInput, and the matching property check uses the Table variant on each column
        /// instead.
        /// </summary>
        const string X_N_VMd_PpoFdF = "<ValidationMode resultType='Fail' check='PrePopObjectField' />";
        const string X_N_VMd_PppFdF = "<ValidationMode resultType='Fail' check='PrePopPropertyField' />";
        const string X_N_VMd_PpoTbF = "<ValidationMode resultType='Fail' check='PrePopObjectTable' />";
        const string X_N_VMd_PppTbF = "<ValidationMode resultType='Fail' check='PrePopPropertyTable' />";
        /// <summary>
        /// siblingCheckOnlyWhen holds semicolon-separated pairs split by a colon, here
        /// enddate:startdate and completiondate:startdate. It is attached to IsColumnIdAllowed on
        /// the shared table/dynaTable column definition and on all five InteractiveForms_1_0 column
        /// kinds.
        /// </summary>
        const string X_N_VMd_CIdAlF = "<ValidationMode resultType='Fail' check='IsColumnIdAllowed' siblingCheckOnlyWhen='enddate:startdate;completiondate:startdate' />";
        /// <summary>
        /// The giDynaTable column carries only IsColumnIdUnique. Every other column definition
        /// carries both checks, with IsColumnIdAllowed first.
        /// </summary>
        const string X_N_VMd_CIdUqF = "<ValidationMode resultType='Fail' check='IsColumnIdUnique' />";

        /// <summary>
        /// These are the name attributes for Original definitions. All question kinds share
        /// name='question' and differ only by subType, so in the text the name and subType together
        /// tell the ten subtype definitions and the typeless one apart.
        /// </summary>
        const string O_A_nme_Protcl = "name='protocol' ";
        const string O_A_nme_Catgry = "name='category' ";
        const string O_A_nme_Questn = "name='question' ";
        const string O_A_nSt_Text__ = "name='question' subType='text' ";
        const string O_A_nSt_TextAr = "name='question' subType='textArea' ";
        const string O_A_nSt_Select = "name='question' subType='select' ";
        const string O_A_nSt_Date__ = "name='question' subType='date' ";
        const string O_A_nSt_Check_ = "name='question' subType='check' ";
        const string O_A_nSt_Radio_ = "name='question' subType='radio' ";
        const string O_A_nSt_Table_ = "name='question' subType='table' ";
        const string O_A_nSt_DTable = "name='question' subType='dynaTable' ";
        const string O_A_nSt_GTable = "name='question' subType='giDynaTable' ";
        const string O_A_nSt_Hidden = "name='question' subType='hidden' ";
        /// <summary>
        /// control, option and filters each have a single definition in Original, so their name
        /// alone identifies them.
        /// </summary>
        const string O_A_nme_Ctrl__ = "name='control' ";
        const string O_A_nme_Option = "name='option' ";
        const string O_A_nme_Fltrs_ = "name='filters' ";

        /// <summary>
        /// row is referenced only as a required child of the table question.
        /// </summary>
        const string O_A_nme_Row___ = "name='row' ";
        const string O_A_nme_Column = "name='column' ";

        /// <summary>
        /// help has an empty definition; text, textArea, select, date, check, radio, table,
        /// dynaTable and giDynaTable all list it as optional.
        /// </summary>
        const string O_A_nme_Help__ = "name='help' ";

        /// <summary>
        /// Original spells the group name all lowercase as filtergroup, while InteractiveForms_1_0
        /// uses filterGroup. XML names and values compare case-sensitively, and the references in
        /// each section use that section's own spelling.
        /// </summary>
        const string O_A_nme_Fltr__ = "name='filter' ";
        const string O_A_nme_FltrGp = "name='filtergroup' ";

        /// <summary>
        /// Each definition opener is X_N_DfN_OpenNc plus a name piece. For example, X_N_DfN_OpenNc
        /// + O_A_nSt_Text__ equals O_N_Dfn_TextNc. The openers stay open so entityRoot,
        /// descendantCheck or entityFilter pieces and a closing '&gt;' or '/&gt;' can follow.
        /// </summary>
        const string O_N_Dfn_PtclNc = "<DefinedNode name='protocol' ";
        const string O_N_Dfn_CtgyNc = "<DefinedNode name='category' ";
        const string O_N_Dfn_QNoTyp = "<DefinedNode name='question' ";
        const string O_N_Dfn_TextNc = "<DefinedNode name='question' subType='text' ";
        const string O_N_Dfn_TxtANc = "<DefinedNode name='question' subType='textArea' ";
        const string O_N_Dfn_SlctNc = "<DefinedNode name='question' subType='select' ";
        const string O_N_Dfn_DateNc = "<DefinedNode name='question' subType='date' ";
        const string O_N_Dfn_ChckNc = "<DefinedNode name='question' subType='check' ";
        const string O_N_Dfn_RdioNc = "<DefinedNode name='question' subType='radio' ";
        const string O_N_Dfn_TbleNc = "<DefinedNode name='question' subType='table' ";
        const string O_N_Dfn_DTblNc = "<DefinedNode name='question' subType='dynaTable' ";
        const string O_N_Dfn_GTblNc = "<DefinedNode name='question' subType='giDynaTable' ";
        const string O_N_Dfn_HddnNc = "<DefinedNode name='question' subType='hidden' ";
        const string O_N_Dfn_CtrlNc = "<DefinedNode name='control' ";
        const string O_N_Dfn_OptnNc = "<DefinedNode name='option' ";
        const string O_N_Dfn_FtrsNc = "<DefinedNode name='filters' ";
        const string O_N_Dfn_FltrNc = "<DefinedNode name='filter' ";
        const string O_N_Dfn_FltGNc = "<DefinedNode name='filtergroup' ";

        /// <summary>
        /// O_N_Dfn_TClmNc and O_N_Dfn_GtClNc hold identical text. The split between the
        /// table/dynaTable column and the giDynaTable column can therefore only come from an
        /// entityFilter piece appended after them.
        /// </summary>
        const string O_N_Dfn_Row_Nc = "<DefinedNode name='row' ";
        const string O_N_Dfn_TClmNc = "<DefinedNode name='column' ";
        const string O_N_Dfn_GtClNc = "<DefinedNode name='column' ";

        /// <summary>
        /// help has neither attributes nor children, so its opener followed by '&gt;' and the close
        /// tag makes its whole definition.
        /// </summary>
        const string O_N_Dfn_HelpNc = "<DefinedNode name='help' ";

        /// <summary>
        /// Each entityFilter value joins question_ with a question subType. The table question
        /// refers to its column with question_table, dynaTable with question_dynaTable, and
        /// giDynaTable with question_giDynaTable. O_A_EnF_NoGTbl is the semicolon list of the first
        /// two, which is the entityFilter the shared column definition carries.
        /// </summary>
        const string O_A_EnF_Table_ = "entityFilter='question_table' ";
        const string O_A_EnF_DTable = "entityFilter='question_dynaTable' ";
        const string O_A_EnF_GTable = "entityFilter='question_giDynaTable' ";
        const string O_A_EnF_NoGTbl = "entityFilter='question_table;question_dynaTable' ";

        /// <summary>
        /// These Attribute openers already end in '&gt;', so ValidationMode and RequiredAttribute
        /// children follow directly and X_N_Att_Close_ must end them. Unlike the Nc openers, they
        /// cannot take further attributes.
        /// </summary>
        const string O_A_Pnm_MsgScV = "<Attribute name='messageSchemaVersion'>";
        const string O_A_Pnm_Name__ = "<Attribute name='name'>";
        const string O_A_Pnm_Regon_ = "<Attribute name='region'>";
        const string O_A_Pnm_Vrsion = "<Attribute name='version'>";
        const string O_A_Pnm_ChkVal = "<Attribute name='checkedValue'>";
        const string O_A_Pnm_Hidden = "<Attribute name='hidden'>";
        const string O_A_Pnm_Hint__ = "<Attribute name='hint'>";
        const string O_A_Pnm_Id____ = "<Attribute name='id'>";
        const string O_A_Pnm_LetLbl = "<Attribute name='letterlabel'>";

        /// <summary>
        /// level is checked only as Deprecated on category. mandatory pairs HasValue with
        /// IsBoolean, and maxlength pairs HasValue with IsNumeric, wherever they appear.
        /// </summary>
        const string O_A_Pnm_Level_ = "<Attribute name='level'>";
        const string O_A_Pnm_Mndtry = "<Attribute name='mandatory'>";
        const string O_A_Pnm_MaxLen = "<Attribute name='maxlength'>";

        /// <summary>
        /// no_chi carries the only OtherAttributeValueRequired check. onkeydown is flagged
        /// NotRecommended, and objectOld and propertyOld are flagged Deprecated at Warning. On
        /// columns, propertyOld also carries a Fail HasValue.
        /// </summary>
        const string O_A_Pnm_NoChi_ = "<Attribute name='no_chi'>";
        const string O_A_Pnm_KeyDwn = "<Attribute name='onkeydown'>";
        const string O_A_Pnm_Object = "<Attribute name='object'>";
        const string O_A_Pnm_ObjOld = "<Attribute name='objectOld'>";
        const string O_A_Pnm_Propty = "<Attribute name='property'>";
        const string O_A_Pnm_PrpOld = "<Attribute name='propertyOld'>";
        const string O_A_Pnm_RdOnly = "<Attribute name='readonly'>";
        const string O_A_Pnm_SplChk = "<Attribute name='spellCheck'>";
        const string O_A_Pnm_Text__ = "<Attribute name='text'>";
        const string O_A_Pnm_Type__ = "<Attribute name='type'>";
        const string O_A_Pnm_UsrNme = "<Attribute name='userName'>";
        const string O_A_Pnm_ValTyp = "<Attribute name='validate_type'>";
        const string O_A_Pnm_Width_ = "<Attribute name='width'>";

        /// <summary>
        /// isDefault, source and value are attributes of the Original option. isDefault must be
        /// boolean, while value only warns when empty.
        /// </summary>
        const string O_A_Pnm_IsDeft = "<Attribute name='isDefault'>";
        const string O_A_Pnm_Source = "<Attribute name='source'>";
        const string O_A_Pnm_Value_ = "<Attribute name='value'>";

        /// <summary>
        /// comparison belongs to the filter node. filter, used as an attribute, sits on row and
        /// only needs a value there.
        /// </summary>
        const string O_A_Pnm_Compsn = "<Attribute name='comparison'>";
        const string O_A_Pnm_Filter = "<Attribute name='filter'>";

        /// <summary>
        /// count is checked as numeric on the Original filters node. The InteractiveForms_1_0 count
        /// carries no checks.
        /// </summary>
        const string O_A_Pnm_Count_ = "<Attribute name='count'>";

        /// <summary>
        /// scheme and system belong to filtergroup. scheme is required, while system only needs a
        /// value.
        /// </summary>
        const string O_A_Pnm_Scheme = "<Attribute name='scheme'>";
        const string O_A_Pnm_Sysyem = "<Attribute name='system'>";

        /// <summary>
        /// rows is what textArea has in place of the maxlength and width that the text question
        /// carries. It must be non-empty and numeric.
        /// </summary>
        const string O_A_Pnm_Rows__ = "<Attribute name='rows'>";

        #region Xml Elements (original)

        /// <summary>
        /// This is the root of the Original rules. messageSchemaVersion is its only required
        /// attribute, at Warning, and an empty value also only warns, but a failing
        /// IsUserInputValue check is a Fail. name, region and version are optional and only warn
        /// when empty. category is listed under RequiredNodes with Fail. Twelve references are
        /// listed as optional: the typeless question, ten subtypes and control.
        /// </summary>
        const string OrNodeProtocol = "<DefinedNode name='protocol' entityRoot='true' descendantCheck='AllowedDescendants' >"
                                      + "<Attribute name='messageSchemaVersion'><RequiredAttribute resultType='Warning' /><ValidationMode resultType='Warning' check='HasValue' />"
                                          + "<ValidationMode resultType='Fail' check='IsUserInputValue' userInputValue='#messageSchemaVersion' /></Attribute>"
                                      + "<Attribute name='name'><ValidationMode resultType='Warning' check='HasValue' /></Attribute>"
                                      + "<Attribute name='region'><ValidationMode resultType='Warning' check='HasValue' /></Attribute>"
                                      + "<Attribute name='version'><ValidationMode resultType='Warning' check='HasValue' /></Attribute>"
                                      + "<RequiredNodes resultType='Fail' ><DefinedNode name='category' /></RequiredNodes>"
                                      + "<OptionalNodes><DefinedNode name='question' /><DefinedNode name='question' subType='text' /><DefinedNode name='question' subType='textArea' />"
                                      + "<DefinedNode name='question' subType='select' /><DefinedNode name='question' subType='date' /><DefinedNode name='question' subType='check' />"
                                      + "<DefinedNode name='question' subType='radio' /><DefinedNode name='question' subType='table' /><DefinedNode name='question' subType='dynaTable' />"
                                      + "<DefinedNode name='question' subType='giDynaTable' /><DefinedNode name='question' subType='hidden' /><DefinedNode name='control' /></OptionalNodes>"
                                      + "</DefinedNode>";

        /// <summary>
        /// category is an entity root with no node lists and no descendantCheck. text must be
        /// present and non-empty, and level exists only to be reported as Deprecated.
        /// </summary>
        const string OrNodeCategory = "<DefinedNode name='category' entityRoot='true' >"
                                      + "<Attribute name='level'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                      + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                      + "</DefinedNode>";

        /// <summary>
        /// The question definition without a subType checks only that type is present and
        /// non-empty. The subtype definitions also require type and id, and all of them except
        /// hidden require text.
        /// </summary>
        const string OrNodeQuestionNoType = "<DefinedNode name='question' entityRoot='true' >"
                                            + "<Attribute name='type'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                            + "</DefinedNode>";

        /// <summary>
        /// The text question is the largest definition, with 18 attributes, of which id, text and
        /// type are required. hint, objectOld, propertyOld and validate_type carry only Deprecated
        /// warnings. hidden, mandatory, no_chi, readonly and spellCheck must be boolean, and
        /// maxlength and width numeric. Only filters and help are listed as children, both
        /// optional.
        /// </summary>
        const string OrNodeQuestionText = "<DefinedNode name='question' subType='text' entityRoot='true' descendantCheck='AllowedChildren' >"
                                          + "<Attribute name='hidden'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                          + "<Attribute name='hint'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                          + "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute>"
                                          + "<Attribute name='mandatory'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                          + "<Attribute name='maxlength'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsNumeric' /></Attribute>"
                                          + "<Attribute name='no_chi'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /><ValidationMode resultType='Fail' check='OtherAttributeValueRequired' otherAttr='id=chi' /></Attribute>"
                                          + "<Attribute name='onkeydown'><ValidationMode resultType='Warning' check='NotRecommended' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                          + "<Attribute name='object'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute>"
                                          + "<Attribute name='objectOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                          + "<Attribute name='property'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute>"
                                          + "<Attribute name='propertyOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                          + "<Attribute name='readonly'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                          + "<Attribute name='spellCheck'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /><ValidationMode resultType='Warning' check='OtherAttributeValueOptional' otherAttr='readonly=false' /></Attribute>"
                                          + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                          + "<Attribute name='type'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                          + "<Attribute name='userName'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Warning' check='OtherAttributeValueOptional' otherAttr='mandatory=true' /></Attribute>"
                                          + "<Attribute name='validate_type'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                          + "<Attribute name='width'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsNumeric' /></Attribute>"
                                          + "<OptionalNodes><DefinedNode name='filters' /><DefinedNode name='help' /></OptionalNodes>"
                                          + "</DefinedNode>";

        /// <summary>
        /// textArea keeps the text question's rules but drops maxlength, width and no_chi and adds
        /// a numeric rows attribute, giving 16 attributes. Its child lists are the same as for
        /// text.
        /// </summary>
        const string OrNodeQuestionTextArea = "<DefinedNode name='question' subType='textArea' entityRoot='true' descendantCheck='AllowedChildren' >"
                                              + "<Attribute name='hidden'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                              + "<Attribute name='hint'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                              + "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute>"
                                              + "<Attribute name='mandatory'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                              + "<Attribute name='onkeydown'><ValidationMode resultType='Warning' check='NotRecommended' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                              + "<Attribute name='object'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute>"
                                              + "<Attribute name='objectOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                              + "<Attribute name='property'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute>"
                                              + "<Attribute name='propertyOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                              + "<Attribute name='readonly'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                              + "<Attribute name='spellCheck'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /><ValidationMode resultType='Warning' check='OtherAttributeValueOptional' otherAttr='readonly=false' /></Attribute>"
                                              + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                              + "<Attribute name='type'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                              + "<Attribute name='userName'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Warning' check='OtherAttributeValueOptional' otherAttr='mandatory=true' /></Attribute>"
                                              + "<Attribute name='validate_type'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                              + "<Attribute name='rows'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsNumeric' /></Attribute>"
                                              + "<OptionalNodes><DefinedNode name='filters' /><DefinedNode name='help' /></OptionalNodes>"
                                              + "</DefinedNode>";

        /// <summary>
        /// Compared with text, select drops readonly, onkeydown, spellCheck and validate_type,
        /// leaving 11 attributes. Unlike text and textArea, it lists option under RequiredNodes at
        /// Fail, with filters and help optional.
        /// </summary>
        const string OrNodeQuestionSelect = "<DefinedNode name='question' subType='select' entityRoot='true' descendantCheck='AllowedChildren' >"
                                            + "<Attribute name='hidden'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                            + "<Attribute name='hint'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                            + "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute>"
                                            + "<Attribute name='mandatory'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                            + "<Attribute name='object'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute>"
                                            + "<Attribute name='objectOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                            + "<Attribute name='property'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute>"
                                            + "<Attribute name='propertyOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                            + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                            + "<Attribute name='type'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                            + "<Attribute name='userName'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Warning' check='OtherAttributeValueOptional' otherAttr='mandatory=true' /></Attribute>"
                                            + "<RequiredNodes resultType='Fail' ><DefinedNode name='option' /></RequiredNodes>"
                                            + "<OptionalNodes><DefinedNode name='filters' /><DefinedNode name='help' /></OptionalNodes>"
                                            + "</DefinedNode>";

        /// <summary>
        /// date has 13 attributes and keeps readonly and validate_type. It has no RequiredNodes,
        /// and its OptionalNodes list holds help only, without filters.
        /// </summary>
        const string OrNodeQuestionDate = "<DefinedNode name='question' subType='date' entityRoot='true' descendantCheck='AllowedChildren' >"
                                          + "<Attribute name='hidden'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                          + "<Attribute name='hint'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                          + "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute>"
                                          + "<Attribute name='mandatory'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                          + "<Attribute name='object'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute>"
                                          + "<Attribute name='objectOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                          + "<Attribute name='property'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute>"
                                          + "<Attribute name='propertyOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                          + "<Attribute name='readonly'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                          + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                          + "<Attribute name='type'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                          + "<Attribute name='userName'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Warning' check='OtherAttributeValueOptional' otherAttr='mandatory=true' /></Attribute>"
                                          + "<Attribute name='validate_type'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                          + "<OptionalNodes><DefinedNode name='help' /></OptionalNodes>"
                                          + "</DefinedNode>";

        /// <summary>
        /// check adds checkedValue, which needs a value at Fail, to date's 13 attributes, for 14 in
        /// all. It requires no children, and its optional children include filters as well as help.
        /// </summary>
        const string OrNodeQuestionCheck = "<DefinedNode name='question' subType='check' entityRoot='true' descendantCheck='AllowedChildren' >"
                                           + "<Attribute name='checkedValue'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                           + "<Attribute name='hidden'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                           + "<Attribute name='hint'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                           + "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute>"
                                           + "<Attribute name='mandatory'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                           + "<Attribute name='object'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute>"
                                           + "<Attribute name='objectOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                           + "<Attribute name='property'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute>"
                                           + "<Attribute name='propertyOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                           + "<Attribute name='readonly'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                           + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                           + "<Attribute name='type'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                           + "<Attribute name='userName'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Warning' check='OtherAttributeValueOptional' otherAttr='mandatory=true' /></Attribute>"
                                           + "<Attribute name='validate_type'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                           + "<OptionalNodes><DefinedNode name='filters' /><DefinedNode name='help' /></OptionalNodes>"
                                           + "</DefinedNode>";

        /// <summary>
        /// radio has select's attributes plus readonly, 12 in all. Like select, it lists option as
        /// required, with filters and help optional.
        /// </summary>
        const string OrNodeQuestionRadio = "<DefinedNode name='question' subType='radio' entityRoot='true' descendantCheck='AllowedChildren' >"
                                           + "<Attribute name='hidden'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                           + "<Attribute name='hint'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                           + "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute>"
                                           + "<Attribute name='mandatory'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                           + "<Attribute name='object'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute>"
                                           + "<Attribute name='objectOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                           + "<Attribute name='property'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute>"
                                           + "<Attribute name='propertyOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                           + "<Attribute name='readonly'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                           + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                           + "<Attribute name='type'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                           + "<Attribute name='userName'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Warning' check='OtherAttributeValueOptional' otherAttr='mandatory=true' /></Attribute>"
                                           + "<RequiredNodes resultType='Fail' ><DefinedNode name='option' /></RequiredNodes>"
                                           + "<OptionalNodes><DefinedNode name='filters' /><DefinedNode name='help' /></OptionalNodes>"
                                           + "</DefinedNode>";

        /// <summary>
        /// The three table subtypes share the same six attributes, with no hidden, hint, property
        /// or userName, and object uses the Table pre-pop check. table requires row children and
        /// column children referenced with entityFilter='question_table'. That value is one of the
        /// two in the shared column definition's entityFilter list. help is its only optional
        /// child.
        /// </summary>
        const string OrNodeQuestionTable = "<DefinedNode name='question' subType='table' entityRoot='true' descendantCheck='AllowedChildren' >"
                                           + "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute>"
                                           + "<Attribute name='mandatory'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                           + "<Attribute name='object'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectTable' /></Attribute>"
                                           + "<Attribute name='objectOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                           + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                           + "<Attribute name='type'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                           + "<RequiredNodes resultType='Fail' ><DefinedNode name='row' /><DefinedNode name='column' entityFilter='question_table' /></RequiredNodes>"
                                           + "<OptionalNodes><DefinedNode name='help' /></OptionalNodes>"
                                           + "</DefinedNode>";

        /// <summary>
        /// dynaTable requires only columns, referenced with question_dynaTable, which is the other
        /// value in the shared column definition's list. No row is required, and filters is allowed
        /// alongside help.
        /// </summary>
        const string OrNodeQuestionDynaTable = "<DefinedNode name='question' subType='dynaTable' entityRoot='true' descendantCheck='AllowedChildren' >"
                                               + "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute>"
                                               + "<Attribute name='mandatory'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                               + "<Attribute name='object'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectTable' /></Attribute>"
                                               + "<Attribute name='objectOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                               + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                               + "<Attribute name='type'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                               + "<RequiredNodes resultType='Fail' ><DefinedNode name='column' entityFilter='question_dynaTable' /></RequiredNodes>"
                                               + "<OptionalNodes><DefinedNode name='filters' /><DefinedNode name='help' /></OptionalNodes>"
                                               + "</DefinedNode>";

        /// <summary>
        /// giDynaTable differs from dynaTable only in its column reference, question_giDynaTable.
        /// That value names the separate giDynaTable column definition.
        /// </summary>
        const string OrNodeQuestionGiDynaTable = "<DefinedNode name='question' subType='giDynaTable' entityRoot='true' descendantCheck='AllowedChildren' >"
                                                 + "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute>"
                                                 + "<Attribute name='mandatory'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                                 + "<Attribute name='object'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectTable' /></Attribute>"
                                                 + "<Attribute name='objectOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                                 + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                                 + "<Attribute name='type'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                                 + "<RequiredNodes resultType='Fail' ><DefinedNode name='column' entityFilter='question_giDynaTable' /></RequiredNodes>"
                                                 + "<OptionalNodes><DefinedNode name='filters' /><DefinedNode name='help' /></OptionalNodes>"
                                                 + "</DefinedNode>";

        /// <summary>
        /// hidden sets AllowedChildren but lists no required or optional nodes. Unlike every other
        /// subtype, its text is not required and only warns when empty. id and type remain
        /// required, together with the Field pre-pop checks and the readonly flag.
        /// </summary>
        const string OrNodeQuestionHidden = "<DefinedNode name='question' subType='hidden' entityRoot='true' descendantCheck='AllowedChildren' >"
                                            + "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute>"
                                            + "<Attribute name='object'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute>"
                                            + "<Attribute name='objectOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                            + "<Attribute name='property'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute>"
                                            + "<Attribute name='propertyOld'><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                            + "<Attribute name='readonly'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                            + "<Attribute name='text'><ValidationMode resultType='Warning' check='HasValue' /></Attribute>"
                                            + "<Attribute name='type'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                            + "</DefinedNode>";

        /// <summary>
        /// control is an entity root with a single attribute, name, which must be present,
        /// non-empty and either referrer or registrar. It has no node lists and no descendantCheck.
        /// </summary>
        const string OrNodeControl = "<DefinedNode name='control' entityRoot='true' >"
                                     + "<Attribute name='name'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsSpecifiedValue' allowedValues='referrer;registrar' /></Attribute>"
                                     + "</DefinedNode>";

        /// <summary>
        /// option is not an entity root and is referenced only by the select and radio definitions.
        /// text is required at Fail, yet an empty text only warns, and value also only warns when
        /// empty. hidden and isDefault must be boolean. filters is its one optional child.
        /// </summary>
        const string OrNodeQuestionOption = "<DefinedNode name='option' descendantCheck='AllowedChildren' >"
                                            + "<Attribute name='hidden'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                            + "<Attribute name='isDefault'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                            + "<Attribute name='source'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                            + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Warning' check='HasValue' /></Attribute>"
                                            + "<Attribute name='value'><ValidationMode resultType='Warning' check='HasValue' /></Attribute>"
                                            + "<OptionalNodes><DefinedNode name='filters' /></OptionalNodes>"
                                            + "</DefinedNode>";

        /// <summary>
        /// filters is referenced from text, textArea, select, check, radio, dynaTable, giDynaTable,
        /// option and row. type only needs a value, and count must be non-empty and numeric. filter
        /// and filtergroup are both listed as optional children.
        /// </summary>
        const string OrNodeQuestionFilters = "<DefinedNode name='filters' descendantCheck='AllowedChildren' >"
                                             + "<Attribute name='type'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                             + "<Attribute name='count'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsNumeric' /></Attribute>"
                                             + "<OptionalNodes><DefinedNode name='filter' /><DefinedNode name='filtergroup' /></OptionalNodes>"
                                             + "</DefinedNode>";

        /// <summary>
        /// row needs a present, non-empty text. Its filter is a plain attribute that only needs a
        /// value, separate from the filter node, and filters may appear as an optional child.
        /// </summary>
        const string OrNodeQuestionRow = "<DefinedNode name='row' descendantCheck='AllowedChildren' >"
                                         + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                         + "<Attribute name='filter'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                         + "<OptionalNodes><DefinedNode name='filters' /></OptionalNodes>"
                                         + "</DefinedNode>";

        /// <summary>
        /// The table and dynaTable questions share this definition through the two values in its
        /// entityFilter list. It has no descendantCheck and no node lists. It has 11 attributes,
        /// and only id and text are required. id runs HasValue, IsColumnIdAllowed with the sibling
        /// pairs, and IsColumnIdUnique. property uses the Table pre-pop check, and propertyOld is
        /// both required to have a value and flagged Deprecated.
        /// </summary>
        const string OrNodeQuestionColumn = "<DefinedNode name='column' entityFilter='question_table;question_dynaTable' >"
                                            + "<Attribute name='hidden'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                            + "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsColumnIdAllowed' siblingCheckOnlyWhen='enddate:startdate;completiondate:startdate' /><ValidationMode resultType='Fail' check='IsColumnIdUnique' /></Attribute>"
                                            + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                            + "<Attribute name='property'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyTable' /></Attribute>"
                                            + "<Attribute name='propertyOld'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                            + "<Attribute name='type'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                            + "<Attribute name='mandatory'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                            + "<Attribute name='maxlength'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsNumeric' /></Attribute>"
                                            + "<Attribute name='spellCheck'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                            + "<Attribute name='userName'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                            + "<Attribute name='letterlabel'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                            + "</DefinedNode>";

        /// <summary>
        /// The giDynaTable column has the same 11 attributes as the shared column definition. Its
        /// id, however, skips IsColumnIdAllowed and the sibling pairs, running only HasValue and
        /// IsColumnIdUnique after the required check.
        /// </summary>
        const string OrNodeQuestionGiColumn = "<DefinedNode name='column' entityFilter='question_giDynaTable' >"
                                              + "<Attribute name='hidden'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                              + "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsColumnIdUnique' /></Attribute>"
                                              + "<Attribute name='text'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                              + "<Attribute name='property'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyTable' /></Attribute>"
                                              + "<Attribute name='propertyOld'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Warning' check='Deprecated' /></Attribute>"
                                              + "<Attribute name='type'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                              + "<Attribute name='mandatory'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                              + "<Attribute name='maxlength'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsNumeric' /></Attribute>"
                                              + "<Attribute name='spellCheck'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>"
                                              + "<Attribute name='userName'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                              + "<Attribute name='letterlabel'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                              + "</DefinedNode>";

        /// <summary>
        /// help has no attributes, checks or children. It is the definition named by the help
        /// references in the question definitions.
        /// </summary>
        const string OrNodeQuestionHelp = "<DefinedNode name='help' ></DefinedNode>";

        /// <summary>
        /// filter requires property and value, and type only needs a value. comparison has no
        /// RequiredAttribute but carries HasValue and the nine-name IsSpecifiedValue check.
        /// </summary>
        const string OrNodeQuestionFilter = "<DefinedNode name='filter' >"
                                            + "<Attribute name='property'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                            + "<Attribute name='comparison'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsSpecifiedValue' allowedValues='equals;notequals;lessthan;atleast;morethan;atmost;days;pattern;notpattern' /></Attribute>"
                                            + "<Attribute name='value'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                            + "<Attribute name='type'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                            + "</DefinedNode>";

        /// <summary>
        /// filtergroup requires scheme with a value, needs system to have a value, and lists filter
        /// as an optional child. The filters definition refers to it using this lowercase spelling.
        /// </summary>
        const string OrNodeQuestionFilterGroup = "<DefinedNode name='filtergroup' descendantCheck='AllowedChildren' >"
                                                 + "<Attribute name='scheme'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                                 + "<Attribute name='system'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>"
                                                 + "<OptionalNodes><DefinedNode name='filter' /></OptionalNodes>"
                                                 + "</DefinedNode>";

        #endregion

        /// <summary>
        /// Wraps the 22 Original definitions in an Original element, with protocol first. Every
        /// name, subType and entityFilter combination referenced inside these definitions has a
        /// matching definition somewhere in this list.
        /// </summary>
        const string OriginalXml = "<Original>" + OrNodeProtocol + OrNodeCategory + OrNodeQuestionNoType + OrNodeQuestionText + OrNodeQuestionTextArea + OrNodeQuestionSelect + OrNodeQuestionDate + OrNodeQuestionCheck + OrNodeQuestionRadio + OrNodeQuestionTable + OrNodeQuestionDynaTable
                                   + OrNodeQuestionGiDynaTable + OrNodeQuestionHidden + OrNodeControl + OrNodeQuestionOption + OrNodeQuestionFilters + OrNodeQuestionRow + OrNodeQuestionColumn + OrNodeQuestionGiColumn + OrNodeQuestionHelp + OrNodeQuestionFilter + OrNodeQuestionFilterGroup
                                   + "</Original>";

        #region Xml Elements (InteractiveForms_1_0)

        /// <summary>
        /// These are the name pieces for the InteractiveForms_1_0 section. There is no subType
        /// here; each element kind has its own name. row, column, option, filters and filter reuse
        /// Original names but have their own definitions inside this section.
        /// </summary>
        const string I_A_nme_Protcl = "name='lorvaraGatewayProtocol' ";
        const string I_A_nme_Tab___ = "name='tab' ";
        const string I_A_nme_LayPan = "name='layoutPanel' ";
        const string I_A_nme_LayTab = "name='layoutTable' ";
        const string I_A_nme_TextIp = "name='textInput' ";
        const string I_A_nme_DateIp = "name='dateInput' ";
        const string I_A_nme_TxtAIp = "name='textAreaInput' ";
        const string I_A_nme_DDwnIp = "name='dropDownInput' ";
        const string I_A_nme_RdioIp = "name='radioButtonInput' ";
        const string I_A_nme_ChkBIp = "name='checkBoxInput' ";
        const string I_A_nme_DTblIp = "name='dataTableInput' ";
        const string I_A_nme_RfCtrl = "name='referrerControl' ";
        const string I_A_nme_RGCtrl = "name='registeredGpControl' ";
        const string I_A_nme_Row___ = "name='row' ";
        const string I_A_nme_Column = "name='column' ";
        const string I_A_nme_Captin = "name='caption' ";
        const string I_A_nme_HlpTxt = "name='helpText' ";
        const string I_A_nme_VlRule = "name='validationRule' ";
        const string I_A_nme_IaRule = "name='interActivityRule' ";
        const string I_A_nme_IaTest = "name='interActivityTests' ";
        const string I_A_nme_IaActn = "name='interActivityActions' ";
        const string I_A_nme_Test__ = "name='test' ";
        const string I_A_nme_ASReqd = "name='actionSetRequired' ";
        const string I_A_nme_ASEnbl = "name='actionSetEnabled' ";
        const string I_A_nme_ASVisi = "name='actionSetVisible' ";
        const string I_A_nme_ASDisp = "name='actionSetDisplay' ";
        const string I_A_nme_ASValu = "name='actionSetValue' ";
        const string I_A_nme_Option = "name='option' ";
        const string I_A_nme_Filtrs = "name='filters' ";
        const string I_A_nme_FltGrp = "name='filterGroup' ";
        const string I_A_nme_Filter = "name='filter' ";
        const string I_A_nme_ChkAct = "name='checkedActions' ";
        const string I_A_nme_ClrAct = "name='clearedActions' ";
        const string I_A_nme_TxtCol = "name='textColumn' ";
        const string I_A_nme_TxACol = "name='textAreaColumn' ";
        const string I_A_nme_DateCl = "name='dateColumn' ";
        const string I_A_nme_DrpCol = "name='dropDownColumn' ";
        const string I_A_nme_RdBCol = "name='radioButtonColumn' ";

        /// <summary>
        /// Only the lorvaraGatewayProtocol opener already carries
        /// undefinedAttributeAction='Warning'. No other definition in the document uses that
        /// attribute.
        /// </summary>
        const string I_N_Dfn_PtclNc = "<DefinedNode name='lorvaraGatewayProtocol' undefinedAttributeAction='Warning' ";
        const string I_N_Dfn_Tab_Nc = "<DefinedNode name='tab' ";
        const string I_N_Dfn_LPanNc = "<DefinedNode name='layoutPanel' ";
        const string I_N_Dfn_LTblNc = "<DefinedNode name='layoutTable' ";
        const string I_N_Dfn_TxIpNc = "<DefinedNode name='textInput' ";
        const string I_N_Dfn_DtIpNc = "<DefinedNode name='dateInput' ";
        const string I_N_Dfn_TaIpNc = "<DefinedNode name='textAreaInput' ";
        const string I_N_Dfn_DdIpNc = "<DefinedNode name='dropDownInput' ";
        const string I_N_Dfn_RbIpNc = "<DefinedNode name='radioButtonInput' ";
        const string I_N_Dfn_CbIpNc = "<DefinedNode name='checkBoxInput' ";
        const string I_N_Dfn_DTIpNc = "<DefinedNode name='dataTableInput' ";
        const string I_N_Dfn_RcClNc = "<DefinedNode name='referrerControl' ";
        const string I_N_Dfn_RgClNc = "<DefinedNode name='registeredGpControl' ";
        /// <summary>
        /// row and column here form the layoutTable grid, and their rules differ from the Original
        /// row and column.
        /// </summary>
        const string I_N_Dfn_Row_Nc = "<DefinedNode name='row' ";
        const string I_N_Dfn_Col_Nc = "<DefinedNode name='column' ";
        const string I_N_Dfn_Cap_Nc = "<DefinedNode name='caption' ";
        const string I_N_Dfn_tHlpNc = "<DefinedNode name='helpText' ";
        const string I_N_Dfn_VlRlNc = "<DefinedNode name='validationRule' ";
        const string I_N_Dfn_IaRlNc = "<DefinedNode name='interActivityRule' ";
        const string I_N_Dfn_IaTsNc = "<DefinedNode name='interActivityTests' ";
        const string I_N_Dfn_IattNc = "<DefinedNode name='test' ";
        const string I_N_Dfn_IaAcNc = "<DefinedNode name='interActivityActions' ";
        const string I_N_Dfn_Asr_Nc = "<DefinedNode name='actionSetRequired' ";
        const string I_N_Dfn_Ase_Nc = "<DefinedNode name='actionSetEnabled' ";
        const string I_N_Dfn_AsviNc = "<DefinedNode name='actionSetVisible' ";
        const string I_N_Dfn_Asd_Nc = "<DefinedNode name='actionSetDisplay' ";
        const string I_N_Dfn_AsvlNc = "<DefinedNode name='actionSetValue' ";
        const string I_N_Dfn_OptnNc = "<DefinedNode name='option' ";
        const string I_N_Dfn_FltsNc = "<DefinedNode name='filters' ";
        /// <summary>
        /// filterGroup is spelled in camel case here; Original uses filtergroup.
        /// </summary>
        const string I_N_Dfn_FltGNc = "<DefinedNode name='filterGroup' ";
        const string I_N_Dfn_FltrNc = "<DefinedNode name='filter' ";
        const string I_N_Dfn_ChkANc = "<DefinedNode name='checkedActions' ";
        const string I_N_Dfn_CldANc = "<DefinedNode name='clearedActions' ";
        const string I_N_Dfn_TxClNc = "<DefinedNode name='textColumn' ";
        const string I_N_Dfn_TaClNc = "<DefinedNode name='textAreaColumn' ";
        const string I_N_Dfn_DaClNc = "<DefinedNode name='dateColumn' ";
        const string I_N_Dfn_DdClNc = "<DefinedNode name='dropDownColumn' ";
        const string I_N_Dfn_RbClNc = "<DefinedNode name='radioButtonColumn' ";

        /// <summary>
        /// Two pairs of entityFilter values split same-named definitions in this section.
        /// requiredValue and noRequiredValue pick between the two option definitions, and withCount
        /// and withoutCount between the two filters definitions. For example, dropDownInput lists
        /// option with requiredValue, while dropDownColumn lists option with noRequiredValue.
        /// </summary>
        const string I_A_Enf_RqValu = "entityFilter='requiredValue' ";
        const string I_A_Enf_OpValu = "entityFilter='noRequiredValue' ";
        const string I_A_Enf_HasCnt = "entityFilter='withCount' ";
        const string I_A_Enf_No_Cnt = "entityFilter='withoutCount' ";

        /// <summary>
        /// These Attribute openers end in '&gt;' and pair with X_N_Att_Close_, like the Original
        /// ones. The names are case-sensitive: maxLength and targetID here versus maxlength in
        /// Original.
        /// </summary>
        const string I_A_Pnm_ScV = "<Attribute name='schemaVersion'>";
        const string I_A_Pnm_MgT = "<Attribute name='messageType'>";
        const string I_A_Pnm_Nme = "<Attribute name='name'>";
        const string I_A_Pnm_Ver = "<Attribute name='protocolVersion'>";
        const string I_A_Pnm_Msv = "<Attribute name='messageSchemaVersion'>";
        const string I_A_Pnm_Idx = "<Attribute name='id'>";
        const string I_A_Pnm_Csp = "<Attribute name='colspan'>";
        const string I_A_Pnm_Req = "<Attribute name='required'>";
        const string I_A_Pnm_Ena = "<Attribute name='enabled'>";
        const string I_A_Pnm_Vis = "<Attribute name='visible'>";
        const string I_A_Pnm_Dis = "<Attribute name='display'>";
        const string I_A_Pnm_Wid = "<Attribute name='width'>";
        const string I_A_Pnm_Hei = "<Attribute name='height'>";
        const string I_A_Pnm_PpO = "<Attribute name='prePopObject'>";
        const string I_A_Pnm_PpP = "<Attribute name='prePopProperty'>";
        const string I_A_Pnm_MxL = "<Attribute name='maxLength'>";
        const string I_A_Pnm_SpC = "<Attribute name='spellCheck'>";
        const string I_A_Pnm_Loc = "<Attribute name='location'>";
        const string I_A_Pnm_Pro = "<Attribute name='property'>";
        const string I_A_Pnm_Cmp = "<Attribute name='comparison'>";
        const string I_A_Pnm_Val = "<Attribute name='value'>";
        const string I_A_Pnm_Msg = "<Attribute name='message'>";
        const string I_A_Pnm_Tid = "<Attribute name='targetID'>";
        const string I_A_Pnm_Cap = "<Attribute name='caption'>";
        const string I_A_Pnm_IsD = "<Attribute name='isDefault'>";
        const string I_A_Pnm_Sch = "<Attribute name='scheme'>";
        const string I_A_Pnm_Sys = "<Attribute name='system'>";
        const string I_A_Pnm_Ali = "<Attribute name='alignment'>";
        const string I_A_Pnm_Cnt = "<Attribute name='count'>";
        const string I_A_Pnm_Aut = "<Attribute name='autoSelect'>";

        /// <summary>
        /// These are complete Attribute elements. Those whose names end in NoChecks, and
        /// I_A_cmV_ValueOptional, have nothing between their tags, so they declare the attribute
        /// with no RequiredAttribute or ValidationMode at all.
        /// </summary>
        const string I_A_cmV_IdNoChecks = "<Attribute name='id'></Attribute>";
        const string I_A_cmV_IdRequiredHasValue = "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>";
        /// <summary>
        /// This holds the question id checks in the order every input definition uses them:
        /// required, HasValue, IsQuestionIdAllowed, IsQuestionIdUnique. The tab id, by contrast,
        /// uses only the first two.
        /// </summary>
        const string I_A_cmV_IdIsRequiredHasValueAllowedQuestionId = "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute>";
        /// <summary>
        /// caption as an attribute comes in two forms. The form with HasValue is used on tab,
        /// textColumn, textAreaColumn, dateColumn and dropDownColumn. The required-only form is
        /// used on radioButtonColumn and on both option definitions.
        /// </summary>
        const string I_A_cmV_CaptionRequiredHasValue = "<Attribute name='caption'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>";
        const string I_A_cmV_CaptionRequired = "<Attribute name='caption'><RequiredAttribute resultType='Fail' /></Attribute>";
        const string I_A_cmV_ReqiredNoChecks = "<Attribute name='required'></Attribute>";
        const string I_A_cmV_EnabledNoChecks = "<Attribute name='enabled'></Attribute>";
        const string I_A_cmV_VisibleNoChecks = "<Attribute name='visible'></Attribute>";
        const string I_A_cmV_DisplayNoChecks = "<Attribute name='display'></Attribute>";
        const string I_A_cmV_WidthNoChecks = "<Attribute name='width'></Attribute>";
        const string I_A_cmV_HeightNoChecks = "<Attribute name='height'></Attribute>";
        /// <summary>
        /// Inputs use the Field form for both prePopObject and prePopProperty. dataTableInput uses
        /// the Table form for prePopObject, and textColumn, textAreaColumn and dateColumn use the
        /// Table form for prePopProperty. checkBoxInput and the dropDown and radioButton columns
        /// declare no pre-pop attributes.
        /// </summary>
        const string I_A_cmV_PrePopFieldObjectHasValidValue = "<Attribute name='prePopObject'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute>";
        const string I_A_cmV_PrePopFieldPropertyHasValidValue = "<Attribute name='prePopProperty'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute>";
        const string I_A_cmV_PrePopTableObjectHasValidValue = "<Attribute name='prePopObject'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectTable' /></Attribute>";
        const string I_A_cmV_PrePopTablePropertyHasValidValue = "<Attribute name='prePopProperty'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyTable' /></Attribute>";
        /// <summary>
        /// property is required and non-empty. This is the same text as the property attribute of
        /// this section's filter definition.
        /// </summary>
        const string I_A_cmW_PropertyHasValue = "<Attribute name='property'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>";
        const string I_A_cmV_MaxLengthNoChecks = "<Attribute name='maxLength'></Attribute>";
        const string I_A_cmV_SpellCheckNoChecks = "<Attribute name='spellCheck'></Attribute>";
        /// <summary>
        /// location appears only on the caption node. It is optional and limited to left or above.
        /// </summary>
        const string I_A_cmV_LocationSpecifiedValues = "<Attribute name='location'><ValidationMode resultType='Fail' check='IsSpecifiedValue' allowedValues='left;above' /></Attribute>";
        /// <summary>
        /// comparison comes in two forms. The required-only form is used on validationRule and
        /// test. The form that is required, has a value and is one of the nine names is used on
        /// filter.
        /// </summary>
        const string I_A_cmV_ComparisonRequired = "<Attribute name='comparison'><RequiredAttribute resultType='Fail' /></Attribute>";
        /// <summary>
        /// value is required on the noRequiredValue option, filter, validationRule, test and all
        /// five actionSet nodes. It is declared with no checks on the requiredValue option.
        /// </summary>
        const string I_A_cmV_ValueRequired = "<Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute>";
        const string I_A_cmV_MessageRequiredHasValue = "<Attribute name='message'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute>";
        /// <summary>
        /// targetID is required on each actionSet node and appears nowhere else.
        /// </summary>
        const string I_A_cmV_TargetIdRequired = "<Attribute name='targetID'><RequiredAttribute resultType='Fail' /></Attribute>";
        const string I_A_cmV_ValueOptional = "<Attribute name='value'></Attribute>";
        /// <summary>
        /// Unlike the Original option, isDefault here has no HasValue check, only IsBoolean, on
        /// both option definitions.
        /// </summary>
        const string I_A_cmV_IsDefaultOptionalIsBooelan = "<Attribute name='isDefault'><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute>";
        /// <summary>
        /// scheme is required but, unlike in Original, has no HasValue check. system still must
        /// have a value.
        /// </summary>
        const string I_A_cmV_SchemeRequired = "<Attribute name='scheme'><RequiredAttribute resultType='Fail' /></Attribute>";
        const string I_A_cmV_SystemHasValue = "<Attribute name='system'><ValidationMode resultType='Fail' check='HasValue' /></Attribute>";
        const string I_A_cmV_ComparisonRequiredIsValid = "<Attribute name='comparison'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsSpecifiedValue' allowedValues='equals;notequals;lessthan;atleast;morethan;atmost;days;pattern;notpattern' /></Attribute>";
        /// <summary>
        /// alignment appears only on radioButtonInput, restricted to horizontal or vertical.
        /// </summary>
        const string I_A_cmV_Alignement = "<Attribute name='alignment'><ValidationMode resultType='Fail' check='IsSpecifiedValue' allowedValues='horizontal;vertical' /></Attribute>";
        /// <summary>
        /// autoSelect is the only attribute of referrerControl and registeredGpControl, and it
        /// carries no checks.
        /// </summary>
        const string I_A_cmV_AutoSelectNoChecks = "<Attribute name='autoSelect'></Attribute>";
        /// <summary>
        /// This is the column id check set shared by all five column kinds: required, HasValue,
        /// IsColumnIdAllowed with the sibling pairs, then IsColumnIdUnique.
        /// </summary>
        const string I_A_cmV_IdIsRequiredHasValueAllowedColumnId = "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsColumnIdAllowed' siblingCheckOnlyWhen='enddate:startdate;completiondate:startdate' /><ValidationMode resultType='Fail' check='IsColumnIdUnique' /></Attribute>";
        /// <summary>
        /// count is declared only on the withCount filters definition. Unlike Original, it is not
        /// checked as numeric.
        /// </summary>
        const string I_A_cmV_CountNoChecks = "<Attribute name='count'></Attribute>";

        /// <summary>
        /// I_A_cmS_StandardInput is exactly I_A_cmV_IdIsRequiredHasValueAllowedQuestionId followed
        /// by I_A_cmV_ReqiredNoChecks. That id-then-required run opens every input definition from
        /// textInput through dataTableInput.
        /// </summary>
        const string I_A_cmS_StandardInput = "<Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute><Attribute name='required'></Attribute>";
        /// <summary>
        /// The display set is enabled, visible, display in that order, equal to the three NoChecks
        /// pieces joined. It follows required in textInput, dateInput, textAreaInput, dropDownInput
        /// and checkBoxInput; radioButtonInput puts width and height before it.
        /// </summary>
        const string I_A_cmS_Display = "<Attribute name='enabled'></Attribute><Attribute name='visible'></Attribute><Attribute name='display'></Attribute>";
        /// <summary>
        /// The dimension set is width then height. textInput and dateInput place it right after the
        /// display set, while textAreaInput and dropDownInput place it after the pre-pop pair.
        /// </summary>
        const string I_A_cmS_Dimension = "<Attribute name='width'></Attribute><Attribute name='height'></Attribute>";
        /// <summary>
        /// This is prePopObject then prePopProperty with Field checks, equal to
        /// I_A_cmV_PrePopFieldObjectHasValidValue followed by
        /// I_A_cmV_PrePopFieldPropertyHasValidValue.
        /// </summary>
        const string I_A_cmS_StandardPrePopField = "<Attribute name='prePopObject'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute><Attribute name='prePopProperty'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute>";

        /// <summary>
        /// The five action attribute sets are identical: targetID then value, both required, with
        /// nothing else. They match the bodies of the five actionSet definitions.
        /// </summary>
        const string I_A_cmS_RequiredActionType = "<Attribute name='targetID'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute>";
        const string I_A_cmS_EnabledActionType = "<Attribute name='targetID'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute>";
        const string I_A_cmS_VisibleActionType = "<Attribute name='targetID'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute>";
        const string I_A_cmS_DisplayActionType = "<Attribute name='targetID'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute>";
        const string I_A_cmS_ValueActionType = "<Attribute name='targetID'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute>";

        /// <summary>
        /// This is the InteractiveForms_1_0 root. schemaVersion, messageType, name and
        /// protocolVersion are required at Fail, and schemaVersion and messageType must also pass
        /// IsUserInputValue against #schemaVersion and #messageType. messageSchemaVersion is
        /// required and value-checked only at Warning, but its IsUserInputValue check is Fail. tab
        /// is listed as required, and the same eleven element kinds held in I_N_tpl_elementChoice
        /// are listed as optional.
        /// </summary>
        private const string I_N_tpl_lorvaraGatewayProtocol = "<DefinedNode name='lorvaraGatewayProtocol' undefinedAttributeAction='Warning' entityRoot='true' descendantCheck='AllowedDescendants' ><Attribute name='schemaVersion'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsUserInputValue' userInputValue='#schemaVersion' /></Attribute><Attribute name='messageType'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsUserInputValue' userInputValue='#messageType' /></Attribute><Attribute name='name'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute><Attribute name='protocolVersion'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute><Attribute name='messageSchemaVersion'><RequiredAttribute resultType='Warning' /><ValidationMode resultType='Warning' check='HasValue' /><ValidationMode resultType='Fail' check='IsUserInputValue' userInputValue='#messageSchemaVersion' /></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='tab' /></RequiredNodes><OptionalNodes><DefinedNode name='layoutPanel' /><DefinedNode name='layoutTable' /><DefinedNode name='textInput' /><DefinedNode name='dateInput' /><DefinedNode name='textAreaInput' /><DefinedNode name='dropDownInput' /><DefinedNode name='radioButtonInput' /><DefinedNode name='checkBoxInput' /><DefinedNode name='dataTableInput' /><DefinedNode name='referrerControl' /><DefinedNode name='registeredGpControl' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// tab requires a non-empty id and a non-empty caption attribute. It sets AllowedChildren
        /// but declares no child lists.
        /// </summary>
        private const string I_N_tpl_tab = "<DefinedNode name='tab' entityRoot='true' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute><Attribute name='caption'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute></DefinedNode>";
        /// <summary>
        /// layoutPanel declares only an unchecked id and no child lists.
        /// </summary>
        private const string I_N_tpl_layoutPanel = "<DefinedNode name='layoutPanel' entityRoot='true' descendantCheck='AllowedChildren' ><Attribute name='id'></Attribute></DefinedNode>";
        /// <summary>
        /// The grid nests as layoutTable, then row, then column, with each level listing the next
        /// under RequiredNodes. id is declared without checks at all three levels, and column also
        /// declares colspan.
        /// </summary>
        private const string I_N_tpl_layoutTable = "<DefinedNode name='layoutTable' entityRoot='true' descendantCheck='AllowedChildren' ><Attribute name='id'></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='row' /></RequiredNodes></DefinedNode>";
        private const string I_N_tpl_Row = "<DefinedNode name='row' descendantCheck='AllowedChildren' ><Attribute name='id'></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='column' /></RequiredNodes></DefinedNode>";
        private const string I_N_tpl_Column = "<DefinedNode name='column' descendantCheck='AllowedChildren' ><Attribute name='id'></Attribute><Attribute name='colspan'></Attribute></DefinedNode>";
        /// <summary>
        /// Traced through the pieces, textInput's attributes run StandardInput, Display, Dimension,
        /// StandardPrePopField, then maxLength and spellCheck, which have no checks. Here caption
        /// is a required child node rather than an attribute. helpText, validationRule and
        /// interActivityRule are optional.
        /// </summary>
        private const string I_N_tpl_TextInput = "<DefinedNode name='textInput' entityRoot='true' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute><Attribute name='required'></Attribute><Attribute name='enabled'></Attribute><Attribute name='visible'></Attribute><Attribute name='display'></Attribute><Attribute name='width'></Attribute><Attribute name='height'></Attribute><Attribute name='prePopObject'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute><Attribute name='prePopProperty'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute><Attribute name='maxLength'></Attribute><Attribute name='spellCheck'></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='caption' /></RequiredNodes><OptionalNodes><DefinedNode name='helpText' /><DefinedNode name='validationRule' /><DefinedNode name='interActivityRule' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// dateInput is textInput without maxLength and spellCheck; its child lists are the same.
        /// </summary>
        private const string I_N_tpl_DateInput = "<DefinedNode name='dateInput' entityRoot='true' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute><Attribute name='required'></Attribute><Attribute name='enabled'></Attribute><Attribute name='visible'></Attribute><Attribute name='display'></Attribute><Attribute name='width'></Attribute><Attribute name='height'></Attribute><Attribute name='prePopObject'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute><Attribute name='prePopProperty'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='caption' /></RequiredNodes><OptionalNodes><DefinedNode name='helpText' /><DefinedNode name='validationRule' /><DefinedNode name='interActivityRule' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// textAreaInput has the same eleven attributes as textInput but puts the pre-pop pair
        /// before width and height. Its child lists are the same.
        /// </summary>
        private const string I_N_tpl_textAreaInput = "<DefinedNode name='textAreaInput' entityRoot='true' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute><Attribute name='required'></Attribute><Attribute name='enabled'></Attribute><Attribute name='visible'></Attribute><Attribute name='display'></Attribute><Attribute name='prePopObject'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute><Attribute name='prePopProperty'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute><Attribute name='width'></Attribute><Attribute name='height'></Attribute><Attribute name='maxLength'></Attribute><Attribute name='spellCheck'></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='caption' /></RequiredNodes><OptionalNodes><DefinedNode name='helpText' /><DefinedNode name='validationRule' /><DefinedNode name='interActivityRule' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// dropDownInput requires caption and option nodes. The option reference carries
        /// entityFilter='requiredValue', which picks the option definition where value has no
        /// checks. helpText is the only optional child.
        /// </summary>
        private const string I_N_tpl_dropDownInput = "<DefinedNode name='dropDownInput' entityRoot='true' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute><Attribute name='required'></Attribute><Attribute name='enabled'></Attribute><Attribute name='visible'></Attribute><Attribute name='display'></Attribute><Attribute name='prePopObject'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute><Attribute name='prePopProperty'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute><Attribute name='width'></Attribute><Attribute name='height'></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='caption' /><DefinedNode name='option' entityFilter='requiredValue' /></RequiredNodes><OptionalNodes><DefinedNode name='helpText' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// radioButtonInput has dropDownInput's node lists plus an alignment attribute limited to
        /// horizontal or vertical. Its width and height come right after required.
        /// </summary>
        private const string I_N_tpl_radioButtonInput = "<DefinedNode name='radioButtonInput' entityRoot='true' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute><Attribute name='required'></Attribute><Attribute name='width'></Attribute><Attribute name='height'></Attribute><Attribute name='enabled'></Attribute><Attribute name='visible'></Attribute><Attribute name='display'></Attribute><Attribute name='prePopObject'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectField' /></Attribute><Attribute name='prePopProperty'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyField' /></Attribute><Attribute name='alignment'><ValidationMode resultType='Fail' check='IsSpecifiedValue' allowedValues='horizontal;vertical' /></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='caption' /><DefinedNode name='option' entityFilter='requiredValue' /></RequiredNodes><OptionalNodes><DefinedNode name='helpText' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// This option variant is used by dropDownInput and radioButtonInput. caption must be
        /// present, value has no checks, and isDefault must be boolean. It may hold a withoutCount
        /// filters node and an interActivityActions node.
        /// </summary>
        private const string I_N_tpl_optionType = "<DefinedNode name='option' entityFilter='requiredValue' descendantCheck='AllowedChildren' ><Attribute name='caption'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'></Attribute><Attribute name='isDefault'><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute><OptionalNodes><DefinedNode name='filters' entityFilter='withoutCount' /><DefinedNode name='interActivityActions' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// checkBoxInput declares no pre-pop or size attributes. Besides the required caption, it
        /// may hold helpText and the checkedActions and clearedActions wrappers.
        /// </summary>
        private const string I_N_tpl_checkBoxInput = "<DefinedNode name='checkBoxInput' entityRoot='true' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute><Attribute name='required'></Attribute><Attribute name='enabled'></Attribute><Attribute name='visible'></Attribute><Attribute name='display'></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='caption' /></RequiredNodes><OptionalNodes><DefinedNode name='helpText' /><DefinedNode name='checkedActions' /><DefinedNode name='clearedActions' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// dataTableInput checks prePopObject with the Table variant. Only caption is required; the
        /// five column kinds and a withCount filters node are all optional.
        /// </summary>
        private const string I_N_tpl_dataTableInput = "<DefinedNode name='dataTableInput' entityRoot='true' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsQuestionIdAllowed' /><ValidationMode resultType='Fail' check='IsQuestionIdUnique' /></Attribute><Attribute name='required'></Attribute><Attribute name='prePopObject'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopObjectTable' /></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='caption' /></RequiredNodes><OptionalNodes><DefinedNode name='helpText' /><DefinedNode name='textColumn' /><DefinedNode name='textAreaColumn' /><DefinedNode name='dateColumn' /><DefinedNode name='dropDownColumn' /><DefinedNode name='radioButtonColumn' /><DefinedNode name='filters' entityFilter='withCount' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// textColumn has the column id checks, a Table pre-pop check on prePopProperty, and a
        /// required, non-empty caption attribute. validationRule is its only optional child.
        /// </summary>
        private const string I_N_tpl_textColumn = "<DefinedNode name='textColumn' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsColumnIdAllowed' siblingCheckOnlyWhen='enddate:startdate;completiondate:startdate' /><ValidationMode resultType='Fail' check='IsColumnIdUnique' /></Attribute><Attribute name='required'></Attribute><Attribute name='prePopProperty'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyTable' /></Attribute><Attribute name='caption'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute><Attribute name='width'></Attribute><Attribute name='height'></Attribute><Attribute name='display'></Attribute><Attribute name='spellCheck'></Attribute><OptionalNodes><DefinedNode name='validationRule' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// textAreaColumn has the same attributes as textColumn, with caption moved right after id.
        /// </summary>
        private const string I_N_tpl_textAreaColumn = "<DefinedNode name='textAreaColumn' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsColumnIdAllowed' siblingCheckOnlyWhen='enddate:startdate;completiondate:startdate' /><ValidationMode resultType='Fail' check='IsColumnIdUnique' /></Attribute><Attribute name='caption'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute><Attribute name='required'></Attribute><Attribute name='prePopProperty'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyTable' /></Attribute><Attribute name='width'></Attribute><Attribute name='height'></Attribute><Attribute name='display'></Attribute><Attribute name='spellCheck'></Attribute><OptionalNodes><DefinedNode name='validationRule' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// dateColumn drops width, height and spellCheck from textColumn's set but keeps the
        /// optional validationRule.
        /// </summary>
        private const string I_N_tpl_dateColumn = "<DefinedNode name='dateColumn' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsColumnIdAllowed' siblingCheckOnlyWhen='enddate:startdate;completiondate:startdate' /><ValidationMode resultType='Fail' check='IsColumnIdUnique' /></Attribute><Attribute name='caption'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute><Attribute name='required'></Attribute><Attribute name='prePopProperty'><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='PrePopPropertyTable' /></Attribute><Attribute name='display'></Attribute><OptionalNodes><DefinedNode name='validationRule' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// dropDownColumn requires option children tagged noRequiredValue and lists nothing
        /// optional.
        /// </summary>
        private const string I_N_tpl_dropDownColumn = "<DefinedNode name='dropDownColumn' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsColumnIdAllowed' siblingCheckOnlyWhen='enddate:startdate;completiondate:startdate' /><ValidationMode resultType='Fail' check='IsColumnIdUnique' /></Attribute><Attribute name='caption'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute><Attribute name='required'></Attribute><Attribute name='display'></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='option' entityFilter='noRequiredValue' /></RequiredNodes></DefinedNode>";
        /// <summary>
        /// radioButtonColumn has dropDownColumn's lists, but its caption is required without a
        /// HasValue check.
        /// </summary>
        private const string I_N_tpl_radioButtonColumn = "<DefinedNode name='radioButtonColumn' descendantCheck='AllowedChildren' ><Attribute name='id'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsColumnIdAllowed' siblingCheckOnlyWhen='enddate:startdate;completiondate:startdate' /><ValidationMode resultType='Fail' check='IsColumnIdUnique' /></Attribute><Attribute name='caption'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='required'></Attribute><Attribute name='display'></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='option' entityFilter='noRequiredValue' /></RequiredNodes></DefinedNode>";
        /// <summary>
        /// This option variant is used by the two column kinds. caption and value are both required
        /// and isDefault must be boolean. It sets AllowedChildren but declares no child lists.
        /// </summary>
        private const string I_N_tpl_option = "<DefinedNode name='option' entityFilter='noRequiredValue' descendantCheck='AllowedChildren' ><Attribute name='caption'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='isDefault'><ValidationMode resultType='Fail' check='IsBoolean' /></Attribute></DefinedNode>";
        /// <summary>
        /// The two control elements are entity roots with only an unchecked autoSelect attribute
        /// and no descendantCheck or child lists.
        /// </summary>
        private const string I_N_tpl_referrerControl = "<DefinedNode name='referrerControl' entityRoot='true' ><Attribute name='autoSelect'></Attribute></DefinedNode>";
        private const string I_N_tpl_registeredGpControl = "<DefinedNode name='registeredGpControl' entityRoot='true' ><Attribute name='autoSelect'></Attribute></DefinedNode>";
        /// <summary>
        /// These filters hang under an option. They have no attributes, and filterGroup is a
        /// required child.
        /// </summary>
        private const string I_N_tpl_OptionFilters = "<DefinedNode name='filters' entityFilter='withoutCount' descendantCheck='AllowedChildren' ><RequiredNodes resultType='Fail' ><DefinedNode name='filterGroup' /></RequiredNodes></DefinedNode>";
        /// <summary>
        /// These filters hang under dataTableInput. They add an unchecked count attribute to the
        /// same required filterGroup child.
        /// </summary>
        private const string I_N_tpl_DataTableFilters = "<DefinedNode name='filters' entityFilter='withCount' descendantCheck='AllowedChildren' ><Attribute name='count'></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='filterGroup' /></RequiredNodes></DefinedNode>";
        /// <summary>
        /// filterGroup requires scheme and a filter child, and system must have a value. Original's
        /// filtergroup lists filter only as optional.
        /// </summary>
        private const string I_N_tpl_FilterGroup = "<DefinedNode name='filterGroup' descendantCheck='AllowedChildren' ><Attribute name='scheme'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='system'><ValidationMode resultType='Fail' check='HasValue' /></Attribute><RequiredNodes resultType='Fail' ><DefinedNode name='filter' /></RequiredNodes></DefinedNode>";
        /// <summary>
        /// filter here requires property, comparison and value. It declares no type attribute,
        /// unlike the Original filter.
        /// </summary>
        private const string I_N_tpl_Filter = "<DefinedNode name='filter' ><Attribute name='property'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute><Attribute name='comparison'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /><ValidationMode resultType='Fail' check='IsSpecifiedValue' allowedValues='equals;notequals;lessthan;atleast;morethan;atmost;days;pattern;notpattern' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute></DefinedNode>";
        /// <summary>
        /// caption is the node every input lists as required. location is optional and limited to
        /// left or above.
        /// </summary>
        private const string I_N_tpl_captionWithLocationSpecifiedValues = "<DefinedNode name='caption' ><Attribute name='location'><ValidationMode resultType='Fail' check='IsSpecifiedValue' allowedValues='left;above' /></Attribute></DefinedNode>";
        /// <summary>
        /// helpText takes no attributes or children.
        /// </summary>
        private const string I_N_tpl_helptextNoChecks = "<DefinedNode name='helpText' ></DefinedNode>";
        /// <summary>
        /// validationRule requires comparison, value and message, and only message is also checked
        /// for a value. comparison here carries no nine-name list.
        /// </summary>
        private const string I_N_tpl_validationRuleComparisonValueMessage = "<DefinedNode name='validationRule' ><Attribute name='comparison'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='message'><RequiredAttribute resultType='Fail' /><ValidationMode resultType='Fail' check='HasValue' /></Attribute></DefinedNode>";
        /// <summary>
        /// interActivityRule lists both interActivityTests and interActivityActions as required
        /// children.
        /// </summary>
        private const string I_N_tpl_interActivityRuleComparisonValue = "<DefinedNode name='interActivityRule' descendantCheck='AllowedChildren' ><RequiredNodes resultType='Fail' ><DefinedNode name='interActivityTests' /><DefinedNode name='interActivityActions' /></RequiredNodes></DefinedNode>";
        /// <summary>
        /// interActivityTests lists test as its one required child.
        /// </summary>
        private const string I_N_tpl_interActivityTestsComparisonValue = "<DefinedNode name='interActivityTests' descendantCheck='AllowedChildren' ><RequiredNodes resultType='Fail' ><DefinedNode name='test' /></RequiredNodes></DefinedNode>";
        /// <summary>
        /// test requires comparison and value, with no further checks.
        /// </summary>
        private const string I_N_tpl_interActivityTestComparisonValue = "<DefinedNode name='test' ><Attribute name='comparison'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute></DefinedNode>";
        /// <summary>
        /// interActivityActions lists the five actionSet kinds, all optional. It is referenced from
        /// interActivityRule, the requiredValue option, checkedActions and clearedActions.
        /// </summary>
        private const string I_N_tpl_interactivityActionsType = "<DefinedNode name='interActivityActions' descendantCheck='AllowedChildren' ><OptionalNodes><DefinedNode name='actionSetRequired' /><DefinedNode name='actionSetEnabled' /><DefinedNode name='actionSetVisible' /><DefinedNode name='actionSetDisplay' /><DefinedNode name='actionSetValue' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// Each actionSet definition requires targetID and value and nothing else, the same body as
        /// the I_A_cmS action sets.
        /// </summary>
        private const string I_N_tpl_actionSetRequired = "<DefinedNode name='actionSetRequired' ><Attribute name='targetID'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute></DefinedNode>";
        private const string I_N_tpl_actionSetEnabled = "<DefinedNode name='actionSetEnabled' ><Attribute name='targetID'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute></DefinedNode>";
        private const string I_N_tpl_actionSetVisible = "<DefinedNode name='actionSetVisible' ><Attribute name='targetID'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute></DefinedNode>";
        private const string I_N_tpl_actionSetDisplay = "<DefinedNode name='actionSetDisplay' ><Attribute name='targetID'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute></DefinedNode>";
        private const string I_N_tpl_actionSetValue = "<DefinedNode name='actionSetValue' ><Attribute name='targetID'><RequiredAttribute resultType='Fail' /></Attribute><Attribute name='value'><RequiredAttribute resultType='Fail' /></Attribute></DefinedNode>";
        /// <summary>
        /// checkedActions and clearedActions are wrappers whose only listed child is an optional
        /// interActivityActions.
        /// </summary>
        private const string I_N_tpl_checkedActions = "<DefinedNode name='checkedActions' descendantCheck='AllowedChildren' ><OptionalNodes><DefinedNode name='interActivityActions' /></OptionalNodes></DefinedNode>";
        private const string I_N_tpl_clearedActions = "<DefinedNode name='clearedActions' descendantCheck='AllowedChildren' ><OptionalNodes><DefinedNode name='interActivityActions' /></OptionalNodes></DefinedNode>";
        /// <summary>
        /// Holds the same eleven element references, in the same order, as the root's OptionalNodes
        /// list.
        /// </summary>
        private const string I_N_tpl_elementChoice = "<DefinedNode name='layoutPanel' /><DefinedNode name='layoutTable' /><DefinedNode name='textInput' /><DefinedNode name='dateInput' /><DefinedNode name='textAreaInput' /><DefinedNode name='dropDownInput' /><DefinedNode name='radioButtonInput' /><DefinedNode name='checkBoxInput' /><DefinedNode name='dataTableInput' /><DefinedNode name='referrerControl' /><DefinedNode name='registeredGpControl' />";
        /// <summary>
        /// Holds the same text as I_N_tpl_helptextNoChecks.
        /// </summary>
        private const string I_N_tpl_HelpNoChecks = "<DefinedNode name='helpText' ></DefinedNode>";
        /// <summary>
        /// Wraps 41 definition strings in an InteractiveForms_1_0 element, starting with the root,
        /// then layout, inputs, columns, options, controls, filters, caption and help, and the rule
        /// and action nodes. The two option definitions, and the two filters definitions, share a
        /// name and differ only by their entityFilter values.
        /// </summary>
        private const string InteractiveFormsXml_1_0 = "<InteractiveForms_1_0>" + I_N_tpl_lorvaraGatewayProtocol + I_N_tpl_tab + I_N_tpl_layoutPanel + I_N_tpl_layoutTable + I_N_tpl_Row + I_N_tpl_Column + I_N_tpl_TextInput + I_N_tpl_DateInput + I_N_tpl_textAreaInput + I_N_tpl_dropDownInput + I_N_tpl_radioButtonInput + I_N_tpl_optionType + I_N_tpl_checkBoxInput + I_N_tpl_dataTableInput + I_N_tpl_textColumn + I_N_tpl_textAreaColumn + I_N_tpl_dateColumn + I_N_tpl_dropDownColumn
                                                       + I_N_tpl_radioButtonColumn + I_N_tpl_option + I_N_tpl_referrerControl + I_N_tpl_registeredGpControl + I_N_tpl_OptionFilters + I_N_tpl_FilterGroup + I_N_tpl_Filter + I_N_tpl_DataTableFilters + I_N_tpl_captionWithLocationSpecifiedValues + I_N_tpl_helptextNoChecks + I_N_tpl_validationRuleComparisonValueMessage + I_N_tpl_interActivityRuleComparisonValue
                                                       + I_N_tpl_interActivityTestsComparisonValue + I_N_tpl_interActivityTestComparisonValue + I_N_tpl_interactivityActionsType + I_N_tpl_actionSetRequired + I_N_tpl_actionSetEnabled + I_N_tpl_actionSetVisible + I_N_tpl_actionSetDisplay + I_N_tpl_actionSetValue + I_N_tpl_checkedActions + I_N_tpl_clearedActions + I_N_tpl_HelpNoChecks + "</InteractiveForms_1_0>";

        #endregion

        #endregion
    }
}
