/*
 * Supplies the fixed text for the resource update flow as static read-only properties of one
 * static class: progress labels for checking, downloading, unzipping and validating; failure
 * messages; network and version labels; and dialog prompts and button captions. Each getter reads
 * Localize.language when it is called and picks a literal through a switch, so the result follows
 * the current language with no cached state and no required order of calls. Most properties carry
 * text only for zh_CN, zh_TW and zhMO. The other listed languages, and any value outside the
 * listed cases, get an empty string. No getter writes to anything shared, so the properties can be
 * read at any time.
 */
using UnityEngine;
using Database;

/// <summary>
/// 多语言更新转换
/// </summary>
public static  class UpdateText  {

    /// <summary>
    /// 状态文本
    /// </summary>
    public static string STATE_CHECK_RES {
        // The getter starts from an empty string, so every case that assigns nothing useful, the
        // default branch included, yields "" rather than null. Callers can test the result with
        // string.IsNullOrEmpty or a length check and never need a separate null check.
        get{ 
            string zh="";
            // The language is read again on every access. A string fetched before
            // Localize.language changes keeps the old language, so labels should read the property
            // again after a switch rather than keep the first result.
            switch (Localize.language) {
            case LanguageType.zh_CN:
                    zh = "初始化资源";
                    break;
            // zh_TW holds the same message as zh_CN in traditional characters. The two literals
            // are separate, so an edit to one does not carry over to the other.
            case LanguageType.zh_TW:
                    zh = "初始化資源";
                    break;
            // ko_KR, en_US, jaJP, zhHK, zhSG and viVN each assign an empty string here. Adding a
            // translation means replacing the literal in that one case; no lookup table or
            // resource file sits behind it.
            case LanguageType.ko_KR:
                    zh = "";
                    break;
            case LanguageType.en_US:
                    zh = "";
                    break;
            case LanguageType.jaJP:
                    zh = "";
                    break;
            case LanguageType.zhHK:
                    zh = "";
                    break;
            case LanguageType.zhSG:
                    zh = "";
                    break;
            // zhMO holds English wording and ends with one trailing space, like most zhMO texts in
            // this class. Code that compares these strings, measures their length or lays them out
            // must allow for that space. For example, "Initializing Resources " is 23 characters,
            // not 22.
            case LanguageType.zhMO:
                    zh = "Initializing Resources ";
                    break;
            case LanguageType.viVN:
                    zh = "";
                    break;
            // A language value not named above falls here and returns the initial empty string. A
            // newly added LanguageType member therefore shows blank text until a case is written
            // for it in every property.
            default:
                break;
            }
            // Single exit point. zh always holds a non-null literal by this point, whichever
            // branch ran.
            return zh; 
        }
    }

	/// <summary>
	/// Label for the client-update step. It uses the same switch layout as the property above, with
	/// text only for zh_CN, zh_TW and zhMO.
	/// </summary>
	public static string STATE_UPDATE_APP {
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "更新客户端";
				break;
			case LanguageType.zh_TW:
				zh = "更新用戶端";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Updating Game Client ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 更新基础资源
	/// </summary>
	/// <value>The state download base res text.</value>
	public static string STATE_DOWNLOAD_BASE_RES {
		// Only the literals differ from the other properties. Each property repeats the whole
		// switch with no shared helper, so supporting a new language means adding a case to each
		// property separately.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "更新基础资源";
				break;
			case LanguageType.zh_TW:
				zh = "更新基礎資源";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Updating Basic Resources ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}

	/// <summary>
	/// Progress label for the unpack step. Its failure text is RET_FAIL_UNZIP_RES_FILE, and
	/// common_ResourcesTransition_Message2 further down reports an error for the same step.
	/// </summary>
	public static string STATE_UNZIP_RES {
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "资源释放中";
				break;
			case LanguageType.zh_TW:
				zh = "資源釋放中";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Releasing Resources ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 补丁资源下载中
	/// </summary>
	/// <value>The state download patch res.</value>
	public static string STATE_DOWNLOAD_PATCH_RES {
		// Label for downloading patch resources. It is separate from STATE_DOWNLOAD_BASE_RES and
		// STATE_REPAIR_DOWNLOAD, and each of the three returns its own literal per language.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "下载补丁资源";
				break;
			case LanguageType.zh_TW:
				zh = "下載補丁資源";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Downloading Patch Resources ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 资源文件校验中
	/// </summary>
	/// <value>The state validate res.</value>
	public static string STATE_VALIDATE_RES {
		// Validation-step label. Its zhMO text is "Verifying Resources " with the usual trailing
		// space.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "资源校验";
				break;
			case LanguageType.zh_TW:
				zh = "資源校驗";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Verifying Resources ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 修复资源下载中
	/// </summary>
	/// <value>The state repair download.</value>
	public static string STATE_REPAIR_DOWNLOAD {
		// Returned for the repair download step. The zhMO text, "Downloading Resources ", does not
		// mention repair, so on screen it reads like a general download label.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "下载资源中";
				break;
			case LanguageType.zh_TW:
				zh = "下載資源中";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Downloading Resources ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}

	/// <summary>
	/// 更新完成
	/// </summary>
	/// <value>The state_update finish.</value>
	public static string STATE_UPDATE_FINISH {
		// Despite the name, the text returned is a loading label. The zhMO literal ends in a
		// single ellipsis character followed by a space, not three separate dots, so the font used
		// for this label needs that character.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "载入中";
				break;
			case LanguageType.zh_TW:
				zh = "載入中";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Loading… ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 返回状态信息
	/// </summary>
	public static string RET_FAIL {
		// General failure text for the update. The RET_FAIL_* properties that follow each return a
		// more specific message, and this one has no detail about the cause.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "更新失败";
				break;
			case LanguageType.zh_TW:
				zh = "更新失敗";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Update Fails ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	

	/// <summary>
	/// 下载本地localXml失败
	/// </summary>
	/// <value>The ret fail download local xml.</value>
	public static string RET_FAIL_DOWNLOAD_LOCAL_XML {
		// The text covers both a damaged and a missing localXml file, while
		// RET_FAIL_LOCAL_XML_NOT_EXIST returns a message for the missing case only. The token
		// localXml stays untranslated inside every language's text.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "本地localXml文件损坏，或者文件不存在";
				break;
			case LanguageType.zh_TW:
				zh = "本地localXml檔損壞，或者檔不存在";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Local localXml Files Are Damaged Or Do Not Exist ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 下载remote文件失败
	/// </summary>
	/// <value>The ret fail download remote xml.</value>
	public static string RET_FAIL_DOWNLOAD_RES_XML {
		// Failure text for downloading the file the messages call "remote". That token stays
		// lowercase and untranslated in the zhMO English sentence as well as in both Chinese
		// texts.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "下载remote文件失败";
				break;
			case LanguageType.zh_TW:
				zh = "下載remote檔失敗";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Downloading remote Files Failed ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 获取版本库保存地址失败
	/// </summary>
	/// <value>The ret fail res xml path error.</value>
	public static string RET_FAIL_RES_XML_PATH_ERROR {
		// Path-error message. The zhMO wording a player sees, "Saving remote Files Failed ",
		// reports the save as failing. It is not the same literal as RET_FAIL_DOWNLOAD_RES_XML, so
		// the two cases remain distinguishable on screen.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "remote文件保存路径出错";
				break;
			case LanguageType.zh_TW:
				zh = "remote檔保存路徑出錯";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Saving remote Files Failed ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 下载版本库文件失败
	/// </summary>
	/// <value>The ret fail download map file.</value>
	public static string RET_FAIL_DOWNLOAD_MAP_FILE {
		// Failure text for downloading the map file. "map" stays lowercase and untranslated,
		// matching RET_FAIL_PARSE_MAP_FILE.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "下载map文件失败";
				break;
			case LanguageType.zh_TW:
				zh = "下載map檔失敗";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Downloading map Files Failed ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 版本库文件md5校验失败
	/// </summary>
	/// <value>The ret fail map md5 error.</value>
	public static string RET_FAIL_MAP_MD5_ERROR {
		// The returned text speaks of an unstable or lost network connection rather than a
		// checksum. All three filled languages match RET_FAIL_RES_FILE_MD5_ERROR word for word, so
		// a player cannot tell the two failures apart from the message.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "网络不稳定或已断开，请检查网络后重试！";
				break;
			case LanguageType.zh_TW:
				zh = "網路不穩定或已斷開，請檢查網路後重試！";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Network Is Unstable Or Disconnects. Please Try Again. ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 本地localXml不存在
	/// </summary>
	/// <value>The ret fail local xml not exist.</value>
	public static string RET_FAIL_LOCAL_XML_NOT_EXIST {
		// zh_CN and zh_TW return the identical literal, since neither text contains characters
		// that differ between the two scripts.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "本地localXml不存在";
				break;
			case LanguageType.zh_TW:
				zh = "本地localXml不存在";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Local localXml Does Not Exist ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 版本库文件不存在
	/// </summary>
	/// <value>The ret fail res file not exist.</value>
	public static string RET_FAIL_RES_FILE_NOT_EXIST {
		// As in the property above, zh_CN and zh_TW share one literal. The zhMO text refers to the
		// file as "remote" in lowercase.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "remote文件不存在";
				break;
			case LanguageType.zh_TW:
				zh = "remote文件不存在";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "remote Files Do Not Exist ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 版本库文件md5校验失败
	/// </summary>
	/// <value>The ret fail res file md5 error.</value>
	public static string RET_FAIL_RES_FILE_MD5_ERROR {
		// Same three literals as RET_FAIL_MAP_MD5_ERROR. They are stored separately, so changing
		// the wording in one property leaves the other unchanged.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "网络不稳定或已断开，请检查网络后重试！";
				break;
			case LanguageType.zh_TW:
				zh = "網路不穩定或已斷開，請檢查網路後重試！";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Network Is Unstable Or Disconnects. Please Try Again. ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 版本库文件解析错误
	/// </summary>
	/// <value>The ret fail parse map file.</value>
	public static string RET_FAIL_PARSE_MAP_FILE {
		// Parse-failure text for the map file. The zhMO text uses "Analyzing", as do the other
		// parse failures below.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "map文件解析失败";
				break;
			case LanguageType.zh_TW:
				zh = "map檔解析失敗";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Analyzing map Resources Failed ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 资源文件解压失败
	/// </summary>
	/// <value>The ret fail unzip res file.</value>
	public static string RET_FAIL_UNZIP_RES_FILE {
		// Failure text for the unpack step whose progress label is STATE_UNZIP_RES.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "资源解压失败";
				break;
			case LanguageType.zh_TW:
				zh = "資源解壓失敗";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Unzipping Resources Failed ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 本地localXml文件解析失败
	/// </summary>
	/// <value>The ret fail parse local xml file.</value>
	public static string RET_FAIL_PARSE_LOCAL_XML_FILE {
		// Parse-failure text for localXml. It is distinct from RET_FAIL_DOWNLOAD_LOCAL_XML, which
		// reports a damaged or missing file rather than a parse error.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "localXml解析失败";
				break;
			case LanguageType.zh_TW:
				zh = "localXml解析失敗";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Analyzing localXml Failed ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 保存本地localXml文件失败
	/// </summary>
	/// <value>The ret fail save local xml file.</value>
	public static string RET_FAIL_SAVE_LOCAL_XML_FILE {
		// Failure text for writing localXml. In zhMO it follows the same "Saving ... Failed "
		// pattern as RET_FAIL_RES_XML_PATH_ERROR.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "localXml保存失败";
				break;
			case LanguageType.zh_TW:
				zh = "localXml保存失敗";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Saving localXml Failed ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 本地资源库文件解析失败
	/// </summary>
	/// <value>The ret fail parse res xml file.</value>
	public static string RET_FAIL_PARSE_RES_XML_FILE {
		// Parse-failure text for the remote file. The blank line inside the zhSG case has no
		// effect, and that case still assigns an empty string.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "remote文件解析失败";
				break;
			case LanguageType.zh_TW:
				zh = "remote檔解析失敗";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:

				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Analyzing remote Files Failed ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}

	/// <summary>
	/// 服务器错误
	/// </summary>
	/// <value>The ret fail exception download.</value>
	public static string RET_FAIL_EXCEPTION_DOWNLOAD {
		// Server-side failure text. The zhMO literal holds two sentences, each ending in a period,
		// followed by the usual trailing space.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "服务器异常，文件下载失败";
				break;
			case LanguageType.zh_TW:
				zh = "伺服器異常，檔下載失敗";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Server Is Abnormal. Downloading Files Fails. ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// WIFI环境
	/// </summary>
	/// <value>The text_ Wifi state.</value>
	public static string TEXT_WIFI_STATE {
		// Network-type label for Wi-Fi. It pairs with TEXT_DATA_STATE, and a caller picks one of
		// the two; nothing here checks the actual connection.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "当前是WIFI环境";
				break;
			case LanguageType.zh_TW:
				zh = "當前是WIFI環境";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "With WIFI Now ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 流量环境
	/// </summary>
	/// <value>The text_ data state.</value>
	public static string TEXT_DATA_STATE {
		// Mobile-data warning. The Chinese texts write "2g/3g/4g" in lower case followed by a
		// space, while zhMO uses "2G/3G/4G".
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "当前是2g/3g/4g 环境，请注意流量";
				break;
			case LanguageType.zh_TW:
				zh = "當前是2g/3g/4g 環境，請注意流量";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Using 2G/3G/4G Traffic Now. Please Be Aware! ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 当前程序版本
	/// </summary>
	public static string TEXT_CURRENT_PATCH_VERSION {
		// Returns only the label, with no version number or separator. Any number shown beside it
		// has to be joined on by the code that displays it.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "当前版本";
				break;
			case LanguageType.zh_TW:
				zh = "當前版本";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Current Version ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 最新程序版本
	/// </summary>
	public static string TEXT_NEXT_PATCH_VERSION {
		// Label paired with TEXT_CURRENT_PATCH_VERSION. zh_CN and zh_TW share an identical
		// literal.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "最新版本";
				break;
			case LanguageType.zh_TW:
				zh = "最新版本";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Latest Version ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 当前资源段
	/// </summary>
	public static string TEXT_CURRENT_BASE_VERSION {
		// Label for the current resource phase. zhMO renders it as "Current Resource Phase ".
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "当前资源段";
				break;
			case LanguageType.zh_TW:
				zh = "當前資源段";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Current Resource Phase ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 下一资源段
	/// </summary>
	public static string TEXT_NEXT_BASE_VERSION {
		// Companion to TEXT_CURRENT_BASE_VERSION with the same layout. It also returns the label
		// alone.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "下一资源段";
				break;
			case LanguageType.zh_TW:
				zh = "下一資源段";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Next Resource Phase ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 网络断开连接
	/// </summary>

	public static string NetDisconnected {
		// Disconnection notice. Every language that has text here ends with an exclamation mark,
		// full-width in the Chinese texts.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "网络已断开连接！";
				break;
			case LanguageType.zh_TW:
				zh = "網路已斷開連接！";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Disconnected! ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 确定
	/// </summary>
	public static string TEXT_OK {
		// Button caption. The zhMO value is "OK " with a trailing space, so a fixed-width button
		// sized to the bare word gets one extra character.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "确定";
				break;
			case LanguageType.zh_TW:
				zh = "確定";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "OK ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 取消
	/// </summary>
	public static string TEXT_CANCEL {
		// Cancel caption. zh_CN and zh_TW share the same two characters, and the other languages
		// return empty.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "取消";
				break;
			case LanguageType.zh_TW:
				zh = "取消";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Cancel ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}

	/// <summary>
	/// 登陆界面更新资源询问
	/// </summary>

	public static string login_updateAssets {
		// Update prompt shown before downloading. The Chinese texts use an ASCII comma and
		// question mark rather than the full-width forms used elsewhere in this class.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "需要新资源,是否更新资源?";
				break;
			case LanguageType.zh_TW:
				zh = "需要新資源,是否更新資源?";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Need New Resources. Update Now? ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}

	/// <summary>
	/// 公用-更新成功-重启
	/// </summary>
	public static string common_ResourcePatch_Message1 {
		// First of two update-success messages. This one asks the player to tap OK so the game
		// restarts. Message2 below instead asks the player to close the client and restart
		// manually, so a caller picks one according to how it restarts.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "更新成功，点击确定重启游戏！";
				break;
			case LanguageType.zh_TW:
				zh = "更新成功，點擊確定重啟遊戲！";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Update Is Successful. Tap OK To Restart Game! ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 公用-更新成功-手动重启
	/// </summary>
	public static string common_ResourcePatch_Message2 {
		// Manual-restart variant of common_ResourcePatch_Message1. The three filled languages each
		// name the OK button and a manual restart.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "更新成功，请点击确定关闭客户端，手动重启游戏！";
				break;
			case LanguageType.zh_TW:
				zh = "更新成功，請點擊確定關閉用戶端，手動重啟遊戲！";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Update Is Successful. Tap OK To Close Game And Restart Manually! ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}

	/// <summary>
	/// 获取在线服务器失败后进行重试
	/// </summary>
	public static string login_getLSOnlineFailedMsg {
		// Despite the "Msg" suffix, it returns a one-word retry caption, "Retry " in zhMO, rather
		// than a sentence.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "重试";
				break;
			case LanguageType.zh_TW:
				zh = "重試";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Retry ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}

	
	/// <summary>
	/// 公用-资源释放异常提示
	/// </summary>
	public static string common_ResourcesTransition_Message2 {
		// Error text for the resource release step. It reuses the wording of STATE_UNZIP_RES with
		// an error ending.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "资源释放异常";
				break;
			case LanguageType.zh_TW:
				zh = "資源釋放異常";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Resource Releasing Error ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
		
	/// <summary>
	/// 登陆界面非wifi环境继续游戏询问
	/// </summary>
	public static string login_noWifiUpdate {
		// From here through app_update, zh_TW assigns an empty string. A zh_TW player therefore
		// sees blank text for these five properties, while the earlier properties give that player
		// text.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "您当前处于非WIFI网络情况下，是否继续游戏";
				break;
			case LanguageType.zh_TW:
				zh = "";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Not With WIFI Now. Continue? ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}

	/// <summary>
	/// 非wifi环境更新提示
	/// </summary>
	public static string login_updatePrompt {
		// Both the zh_CN and zhMO texts begin with the same bracketed prefix before the visible
		// words. It is kept verbatim in each literal, and a translation added for another language
		// would need the same prefix to match.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "[00ff00]提示：建议您在WIFI网络环境下载更新";
				break;
			case LanguageType.zh_TW:
				zh = "";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "[00ff00]Tips: You Are Suggested To Download Updates With WIFI ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 手动退出游戏
	/// </summary>
	public static string login_handQuitGame {
		// Asks the player to quit by hand. Only zh_CN and zhMO have text.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "请手动退出游戏";
				break;
			case LanguageType.zh_TW:
				zh = "";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Please Exit From Game Manually ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}

	/// <summary>
	/// 程序版本过低，请更新
	/// </summary>
	public static string app_update_confirm {
		// The \n escape splits the message into two lines. In zhMO a space comes before the line
		// break, and the second line ends with the usual trailing space.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "版本过低，无法进行游戏\n请更新后再试";
				break;
			case LanguageType.zh_TW:
				zh = "";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Game Version Is Too Low. Cannot Enter. \nPlease Update And Try Again. ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 程序版本过低，请更新按钮
	/// </summary>
	public static string app_update {
		// This is the button paired with app_update_confirm. Its zhMO text ends with two spaces,
		// not the single trailing space used elsewhere.
		get{ 
			// Only zh_CN and zhMO give a caption. For any other language the update button would
			// carry an empty label.
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "更新";
				break;
			case LanguageType.zh_TW:
				zh = "";
				break;
			case LanguageType.ko_KR:
				zh = "";
				break;
			case LanguageType.en_US:
				zh = "";
				break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
				zh = "Update  ";
				break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			return zh; 
		}
	}
	/// <summary>
	/// 是否提交最近的日志
	/// </summary>
	public static string submit_log_confirm {
		// The text carries a {0} placeholder for string.Format. For example,
		// string.Format(submit_log_confirm, 3) under en_US yields "Confirm To Submit Game Log Of
		// Recent 3 Times?". This property also fills ko_KR and en_US, which most properties leave
		// empty.
		get{
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "是否提交最近{0}次游戏日志？";
				break;
			case LanguageType.zh_TW:
				// zh_TW ends with an ASCII question mark, while zh_CN uses the full-width one.
				zh = "是否提交最近{0}次遊戲日誌?";
				break;
			case LanguageType.ko_KR:
					zh = "최근 {0}회의 게임 로그를 제출하겠습니까?";
					break;
			case LanguageType.en_US:
					// The en_US literal has no trailing space, while the zhMO one below does. The
					// two strings therefore differ by one character even though the words match.
					zh = "Confirm To Submit Game Log Of Recent {0} Times?";
					break;
			case LanguageType.jaJP:
				// jaJP, zhHK, zhSG and viVN stay empty here. Formatting an empty string with any
				// argument still gives an empty string, so those languages show nothing.
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
					zh = "Confirm To Submit Game Log Of Recent {0} Times? ";
					break;
			case LanguageType.viVN:
				zh = "";
				break;
			default:
				break;
			}
			// Returned unformatted. If it is displayed without string.Format, the literal {0}
			// appears on screen.
			return zh; 
		}
	}
	/// <summary>
	/// 日志提交后的感谢提示
	/// </summary>
	public static string system_log_submit_tips {
		// Thank-you text for after log submission. Like submit_log_confirm, it has text for ko_KR
		// and en_US.
		get{ 
			string zh="";
			switch (Localize.language) {
			case LanguageType.zh_CN:
				zh = "感谢的你的参与！";
				break;
			case LanguageType.zh_TW:
				// Unlike the zh_CN, ko_KR and en_US texts, the zh_TW literal has no closing
				// exclamation mark.
				zh = "感謝的你的參與";
				break;
			case LanguageType.ko_KR:
					zh = "참여해 주셔서 감사합니다!";
					break;
			case LanguageType.en_US:
					zh = "Thanks For Your Time!";
					break;
			case LanguageType.jaJP:
				zh = "";
				break;
			case LanguageType.zhHK:
				zh = "";
				break;
			case LanguageType.zhSG:
				zh = "";
				break;
			case LanguageType.zhMO:
					// As in submit_log_confirm, the zhMO text matches en_US apart from the
					// trailing space.
					zh = "Thanks For Your Time! ";
					break;
			case LanguageType.viVN:
				zh = "";
				break;
			// Unlisted languages fall through to the empty initial value, as in every other
			// property.
			default:
				break;
			}
			return zh; 
		}
	}
}
