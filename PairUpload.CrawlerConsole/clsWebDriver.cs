/*
 * Automates a certificate login and patent filing through Selenium, then attaches files with
 * categories and descriptions read from XML. Main builds one clsWebDriver and calls
 * fnFetchWebDataChrome, which proceeds in order: ReadCertificateSettings fills two static fields,
 * the browser logs in with them, and it moves through the private and registered pages. It then
 * reads PairDataTrack.xml to choose radio buttons and fill forms, and hands the open driver to
 * FilesSubmitted. FilesSubmitted pairs the category tree in PairData.xml with file entries in
 * PairFilesUpload.xml through a shared node counter. All XML files are located under the RootPath
 * app setting, and the pages are paced by fixed sleeps and WebDriverWait polling.
 */
using System;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Configuration;
using OpenQA.Selenium.IE;

namespace PairUpload.CrawlerConsole
{
    /// <summary>
    /// Automated Login to PAIR site and Upload files process with categorys.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Runs the whole login, form and upload sequence synchronously on the calling thread. Any
        /// exception from the sequence is rethrown here and leaves Main, so "End the process" is
        /// printed only when every step succeeded.
        /// </summary>
        public static void Main()
        {
            try
            {
                Console.WriteLine("Start the process");
                clsWebDriver oWebDriver = new clsWebDriver();
                 // Every step, including the file upload, happens inside this single call; nothing
                 // else in Main touches the driver.
                 oWebDriver.fnFetchWebDataChrome();                
                Console.WriteLine("End the process");
            }
            catch (Exception wex)
            {
                throw wex;
            }            
        }
    }

    /// <summary>
    /// Holds the target URLs and file paths as static fields, along with the certificate
    /// credentials that ReadCertificateSettings stores. Those credentials are shared by all
    /// instances and stay as they were when the settings file is missing or incomplete.
    /// </summary>
    public class clsWebDriver
    {
        private static string URLAuthenticate = "https://ppair.uspto.gov/TruePassSample/AuthenticateUserLocalEPF.html";
        private static string URLNavigate = "https://ppair.uspto.gov/pair/PrivatePair";
        private static string URLEFSWebRegistered = "https://efs.uspto.gov/EFSWebUIRegistered/EFSWebRegistered";

        /// <summary>
        /// Each path is RootPath concatenated directly with a file name, so RootPath must end with
        /// a directory separator. If the setting is absent, AppSettings yields null and the
        /// concatenation gives the bare name, which resolves against the working directory.
        /// </summary>
        private static string ChromeBrowser_exe = ConfigurationManager.AppSettings["RootPath"] + "chromedriver_win32";
        private static string IEDriver_exe = ConfigurationManager.AppSettings["RootPath"] + "IEDriverServer"; 

        /// <summary>
        /// Category tree consumed by FilesSubmitted: child elements of PairCategory give category
        /// names, and the children of elements bearing each name give descriptions.
        /// </summary>
        private static string PAIRCategories_xml =   ConfigurationManager.AppSettings["RootPath"] + "PairData.xml";
        /// <summary>
        /// File entries consumed by FilesSubmitted; each files element under PairFiles carries an
        /// ID attribute of the form "Node" plus a counter value, and its text is the path sent to
        /// the upload input.
        /// </summary>
        private static string PAIRAttFiles_xml = ConfigurationManager.AppSettings["RootPath"] + "PairFilesUpload.xml";
        /// <summary>
        /// Form answers consumed by fnFetchWebDataChrome; nearly every section is read by element
        /// position, not by element name.
        /// </summary>
        private static string PAIRUserInfo_xml = ConfigurationManager.AppSettings["RootPath"] + "PairDataTrack.xml";

        /// <summary>
        /// Set only by ReadCertificateSettings, which must run before the login fields are typed,
        /// as fnFetchWebDataChrome does at its start.
        /// </summary>
        private static string strCertificatePath;
        private static string strCertificatePassword;

        /// <summary>
        /// Runs login, navigation and form filling as one linear script; each FindElement call
        /// throws NoSuchElementException if its id or name is not on the current page. Any
        /// exception propagates to the caller unchanged in type.
        /// </summary>
        public void fnFetchWebDataChrome()
        {
            IWebDriver _IWebDriver = null;
            try
            {
                Console.WriteLine("Reading Certificate and password..");
                // Must precede the login steps, since the username and password fields below are
                // filled from the static fields this call sets.
                ReadCertificateSettings();

                 Console.WriteLine("Navigating private pair url with chrome browser.");
                // The driver server is started from the IEDriverServer location under RootPath, so
                // Internet Explorer is the browser actually driven.
                _IWebDriver = new InternetExplorerDriver(IEDriver_exe);
                _IWebDriver.Navigate().GoToUrl(URLAuthenticate);

                // The frame is polled for up to a minute, as it may appear after GoToUrl returns.
                TimeSpan waitspan = new TimeSpan(0, 1, 0);
                WebDriverWait wait = new WebDriverWait(_IWebDriver, waitspan);

                    // WebDriverWait ignores NotFoundException by default, so this FindElement is
                    // retried until the named frame appears or the minute runs out, which throws
                    // WebDriverTimeoutException.
                    IWebElement applicationIframe = wait.Until(drv => drv.FindElement(By.Name("entrustTruePassGuiFrame")));
                    // Subsequent lookups by name search inside this frame, because the driver
                    // context stays in it until another SwitchTo call.
                    _IWebDriver.SwitchTo().Frame(applicationIframe);
                    // Fixed three-second pause after entering the frame, before the username field
                    // is looked up.
                    Thread.Sleep(3000);
                    IWebElement _IWebElementUserName = _IWebDriver.FindElement(By.Name("username"));
                    // The username field receives the certificate path from the settings file, not
                    // a user name.
                    _IWebElementUserName.SendKeys(strCertificatePath);                   
                    IWebElement _IWebElementPassword = _IWebDriver.FindElement(By.Name("password"));
                    _IWebElementPassword.SendKeys(strCertificatePassword);
                    IWebElement _IWebElementLogin = _IWebDriver.FindElement(By.Name("accept"));
                    _IWebElementLogin.Click();
                    Console.WriteLine("Certificate Authentication process..");


                // B1 is looked up directly after the accept click, with no wait and no switch back
                // to the main document, so it must already be present in the current context.
                IWebElement _IWebElementSubmit = _IWebDriver.FindElement(By.Name("B1"));
                _IWebElementSubmit.Click();

                    // Fixed 84-second pause; the private page is requested only after it, whether
                    // or not the login has finished sooner.
                    Thread.Sleep(84000);
                    _IWebDriver.Navigate().GoToUrl(URLNavigate);

                        // After a further 15-second sleep, the pairContent element is polled for
                        // up to five minutes; its value is discarded, so it serves only as a gate
                        // before moving on.
                        WebDriverWait waitPairContent = new WebDriverWait(_IWebDriver, new TimeSpan(0,5,0));
                        Thread.Sleep(15000);                       
                        waitPairContent.Until(drv => drv.FindElement(By.Id("pairContent"))); 


                        Console.WriteLine("Search for pair content");
                        // The registered filing page is opened as soon as pairContent was found;
                        // everything from here on assumes this page is loaded.
                        _IWebDriver.Navigate().GoToUrl(URLEFSWebRegistered);
                        Console.WriteLine("Navigate to EFSWebRegistered");

                        // Without PairDataTrack.xml, all form filling and the file upload are
                        // skipped and the method returns normally after the navigation.
                        if (File.Exists(PAIRUserInfo_xml))
                        {
                            XDocument xmldocUserInfo = XDocument.Load(PAIRUserInfo_xml);

                            Console.WriteLine("Assigning Certificate Details to site");
                            //code to assign Certificate Details.
                            var lstCertificateDetails = xmldocUserInfo.Descendants("CertificateDetails").Elements().ToList();
                            // The first CertificateDetails child doubles as the radio button id.
                            // Only the values radiogroup1 and radiogroup2 are acted on, and any
                            // other value leaves the certificate section untouched.
                            if (lstCertificateDetails.Count > 0)
                            {
                                if (lstCertificateDetails[0].Value == "radiogroup1")
                                {
                                    IWebElement _IWebElementRadioPatent = _IWebDriver.FindElement(By.Id(lstCertificateDetails[0].Value));
                                    _IWebElementRadioPatent.Click();
                                }
                                else if (lstCertificateDetails[0].Value == "radiogroup2")
                                {
                                    IWebElement _IWebElementPABextRadio = _IWebDriver.FindElement(By.Id(lstCertificateDetails[0].Value));
                                    _IWebElementPABextRadio.Click();

                                    // All three holder fields are looked up before the holder
                                    // count is checked, so they must exist on the page even when
                                    // no holder details are supplied.
                                    IWebElement _IWebElementName1 = _IWebDriver.FindElement(By.Id("certname1"));
                                    IWebElement _IWebElementName2 = _IWebDriver.FindElement(By.Id("certname2"));
                                    IWebElement _IWebElementAddr1 = _IWebDriver.FindElement(By.Id("certaddr1"));


                                    // Collects the children of every HolderDetails element in
                                    // document order; fewer than three leaves the fields empty.
                                    var lstHolderDetails = xmldocUserInfo.Descendants("HolderDetails").Elements().ToList();
                                    if (lstHolderDetails.Count > 2)
                                    {
                                        // Holder values are read by position, with the second
                                        // going to certname1 and the first to certname2. All three
                                        // are needed, or none is filled in.
                                        _IWebElementName1.SendKeys(lstHolderDetails[1].Value);
                                        _IWebElementName2.SendKeys(lstHolderDetails[0].Value);
                                        _IWebElementAddr1.SendKeys(lstHolderDetails[2].Value);
                                    }
                                }
                            }

                            Console.WriteLine("Assigning Application Details to site");
                            //code to assign Appliction Details.
                            var lstApplication = xmldocUserInfo.Descendants("ApplicationDetails").Elements().ToList();
                            // With no ApplicationDetails children, the application section and the
                            // upload are both skipped.
                            if (lstApplication.Count > 0)
                            {
                                // Both application buttons are looked up before the value is
                                // tested, so both must be present even though at most one is
                                // clicked.
                                IWebElement _IWebElementNewApp = _IWebDriver.FindElement(By.Id("New Application"));
                                IWebElement _IWebElementExistApp = _IWebDriver.FindElement(By.Id("Existing Application"));

                                // "1" follows the new application path, "2" only clicks Existing
                                // Application, and any other value clicks neither.
                                if (lstApplication[0].Value == "1")
                                {
                                    _IWebElementNewApp.Click();
                                    //Code to fill the  new application Details

                                    var lstNewApplication = xmldocUserInfo.Descendants("NewApplication").Elements().ToList();
                                    // NewApplication must have at least one child, otherwise
                                    // indexing throws ArgumentOutOfRangeException. "1" to "4"
                                    // choose utility, design, pct and SUPPL, and an unmatched
                                    // value clicks no radio but still reaches the Submit click.
                                    if (lstNewApplication[0].Value == "1")
                                    {
                                        IWebElement _IWebElementRadioUtilWork = _IWebDriver.FindElement(By.Id("utility"));
                                        _IWebElementRadioUtilWork.Click();
                                       
                                        var lstUtilityProceeding = xmldocUserInfo.Descendants("UtilityProceeding").Elements().ToList();

                                        // Each recognised UtilityProceeding value is also the id
                                        // of the element clicked for it; an unrecognised value
                                        // clicks nothing here.
                                        if (lstUtilityProceeding[0].Value == "Track1Utility")
                                        {
                                            IWebElement _IWebElementTrackCheck = _IWebDriver.FindElement(By.Id("Track1Utility"));
                                            _IWebElementTrackCheck.Click();
                                        }

                                        else if (lstUtilityProceeding[0].Value == "AccexamUtil")
                                        {
                                            IWebElement _IWebElementAccExam = _IWebDriver.FindElement(By.Id("AccexamUtil"));
                                            _IWebElementAccExam.Click();
                                        }

                                        else if (lstUtilityProceeding[0].Value == "regularApp35111")
                                        {
                                            IWebElement _IWebElementRegularApp = _IWebDriver.FindElement(By.Id("regularApp35111"));
                                            _IWebElementRegularApp.Click();
                                        }

                                        else if (lstUtilityProceeding[0].Value == "Provisional")
                                        {
                                            IWebElement _IWebElementProvisional = _IWebDriver.FindElement(By.Id("Provisional"));
                                            _IWebElementProvisional.Click();
                                        }

                                        else if (lstUtilityProceeding[0].Value == "ReexamUtility")
                                        {
                                            IWebElement _IWebElementReExamUtil = _IWebDriver.FindElement(By.Id("ReexamUtility"));
                                            _IWebElementReExamUtil.Click();

                                            // The first ReexamUtility child is typed into the
                                            // reexam type control, and an empty list throws on
                                            // indexing.
                                            var lstReExamUtility = xmldocUserInfo.Descendants("ReexamUtility").Elements().ToList();

                                            IWebElement _IWebElementReExamType = _IWebDriver.FindElement(By.Id("control.reexamtypeutility"));
                                            _IWebElementReExamType.SendKeys(lstReExamUtility[0].Value);
                                        }

                                        else if (lstUtilityProceeding[0].Value == "ReissueUtility")
                                        {
                                            IWebElement _IWebElementReIssueUtil = _IWebDriver.FindElement(By.Id("ReissueUtility"));
                                            _IWebElementReIssueUtil.Click();
                                        }

                                        else if (lstUtilityProceeding[0].Value == "371")
                                        {
                                            IWebElement _IWebElementUSC371 = _IWebDriver.FindElement(By.Id("371"));
                                            _IWebElementUSC371.Click();

                                            // USC371 is read by position: the first child goes to
                                            // the iad field and the second holds a date split on
                                            // '-'.
                                            var lstUSC371 = xmldocUserInfo.Descendants("USC371").Elements().ToList();

                                            IWebElement _IWebElementIAD = _IWebDriver.FindElement(By.Id("iad"));
                                            _IWebElementIAD.SendKeys(lstUSC371[0].Value);

                                            IWebElement _IWebElement371Month = _IWebDriver.FindElement(By.Id("371_Month"));
                                            IWebElement _IWebElement371Date = _IWebDriver.FindElement(By.Id("371_Date"));
                                            IWebElement _IWebElement371Year = _IWebDriver.FindElement(By.Id("371_Year"));

                                            // The date must have three dash-separated parts taken
                                            // as month, day and year in that order; fewer parts
                                            // throw IndexOutOfRangeException.
                                            string[] Date371Date = lstUSC371[1].Value.Split('-');
                                            _IWebElement371Month.SendKeys(Date371Date[0]);
                                            _IWebElement371Date.SendKeys(Date371Date[1]);
                                            _IWebElement371Year.SendKeys(Date371Date[2]);
                                        }
                                    }
                                    //Code to fill the design  new application Details
                                    else if (lstNewApplication[0].Value == "2")
                                    {
                                        IWebElement _IWebElementRadioDesignWork = _IWebDriver.FindElement(By.Id("design"));
                                        _IWebElementRadioDesignWork.Click();

                                        var lstDesignProceeding = xmldocUserInfo.Descendants("DesignProceeding").Elements().ToList();

                                        // As with utility, each recognised DesignProceeding value
                                        // is also the id of the element clicked.
                                        if (lstDesignProceeding[0].Value == "AccexamDesign")
                                        {
                                            IWebElement _IWebElementAccExamDesign = _IWebDriver.FindElement(By.Id("AccexamDesign"));
                                            _IWebElementAccExamDesign.Click();
                                        }

                                        else if (lstDesignProceeding[0].Value == "regularApp171")
                                        {
                                            IWebElement _IWebElementRegularAppDesign = _IWebDriver.FindElement(By.Id("regularApp171"));
                                            _IWebElementRegularAppDesign.Click();
                                        }

                                        else if (lstDesignProceeding[0].Value == "ReexamDesign")
                                        {
                                            IWebElement _IWebElementReExamDesign = _IWebDriver.FindElement(By.Id("ReexamDesign"));
                                            _IWebElementReExamDesign.Click();

                                            // Only the first ReexamDesign child is used and is
                                            // typed into the design reexam type control.
                                            var lstReExamDesign = xmldocUserInfo.Descendants("ReexamDesign").Elements().ToList();
                                             IWebElement _IWebElementReExamDesignType = _IWebDriver.FindElement(By.Id("control.reexamtypedesign"));
                                             _IWebElementReExamDesignType.SendKeys(lstReExamDesign[0].Value);

                                        }

                                        else if (lstDesignProceeding[0].Value == "ReissueDesign")
                                        {
                                            IWebElement _IWebElementReIssueDesign = _IWebDriver.FindElement(By.Id("ReissueDesign"));
                                            _IWebElementReIssueDesign.Click();
                                        }

                                    }
                                    //Code to fill the pct  new application Details
                                    else if (lstNewApplication[0].Value == "3")
                                    {
                                        // The pct choice needs no further input from the XML, so
                                        // only its radio is clicked.
                                        IWebElement _IWebElementPctRadio = _IWebDriver.FindElement(By.Id("pct"));
                                        _IWebElementPctRadio.Click();
                                    }
                                    //Code to fill the SUPPL  new application Details
                                    else if (lstNewApplication[0].Value == "4")
                                    {
                                        IWebElement _IWebElementSupplProceedingRadio = _IWebDriver.FindElement(By.Id("SUPPL"));
                                        _IWebElementSupplProceedingRadio.Click();

                                        // SuppleExamProceeding is read by position: the first
                                        // child is a "1"/other flag for the certification box, the
                                        // second is the patent number, and the third is a
                                        // dash-separated month-day-year date.
                                        var lstSupplExam = xmldocUserInfo.Descendants("SuppleExamProceeding").Elements().ToList();

                                        // Only the exact string "1" ticks the certification box;
                                        // any other value leaves it as the page set it.
                                        if (lstSupplExam[0].Value == "1")
                                        {
                                            IWebElement _IWebElementCheckcertify = _IWebDriver.FindElement(By.Id("control.suppexam_certification"));
                                            _IWebElementCheckcertify.Click();
                                        }

                                        IWebElement _IWebElementPatentNo = _IWebDriver.FindElement(By.Id("control.suppexam_patentno"));
                                        _IWebElementPatentNo.SendKeys(lstSupplExam[1].Value);

                                        IWebElement _IWebElementRequestDateMonth = _IWebDriver.FindElement(By.Id("control.suppexam_month"));
                                        IWebElement _IWebElementRequestDateDay = _IWebDriver.FindElement(By.Id("control.suppexam_day"));
                                        IWebElement _IWebElementRequestDateYear = _IWebDriver.FindElement(By.Id("control.suppexam_year"));

                                        // Split into exactly the month, day and year fields; a
                                        // date without two dashes throws IndexOutOfRangeException.
                                        string[] SplExamDate = lstSupplExam[2].Value.Split('-');
                                        _IWebElementRequestDateMonth.SendKeys(SplExamDate[0]);
                                        _IWebElementRequestDateDay.SendKeys(SplExamDate[1]);
                                        _IWebElementRequestDateYear.SendKeys(SplExamDate[2]);
                                    }

                                    // Submit is clicked for every new application, including one
                                    // whose kind matched no branch above.
                                    IWebElement _IWebElementSubmitBtn = _IWebDriver.FindElement(By.Id("Submit"));
                                    _IWebElementSubmitBtn.Click();
                                    //Code to fill Application Data in new page.
                                    var lstApplicationData = xmldocUserInfo.Descendants("ApplicationData").Elements().ToList();

                                    // ApplicationData must hold both its elements, or the
                                    // application data page and the file upload are skipped.
                                    if (lstApplicationData.Count > 1)
                                    {
                                        // APP_DATA is clicked before any field is filled, so the
                                        // fields below are looked up only after that click.
                                        IWebElement _IWebElementApplicationData = _IWebDriver.FindElement(By.Id("APP_DATA"));
                                        _IWebElementApplicationData.Click();
                                        // Each text field is typed only when its XML value is
                                        // non-empty. XElement.Value returns "" for an empty
                                        // element, so the null case does not arise from the XML.
                                        if (!String.IsNullOrEmpty(lstApplicationData[0].Value.ToString()))
                                        {
                                            IWebElement _IWebElementTitle = _IWebDriver.FindElement(By.Id("titleofinvension"));
                                            _IWebElementTitle.SendKeys(lstApplicationData[0].Value.ToString());
                                        }
                                        if (!String.IsNullOrEmpty(lstApplicationData[1].Value.ToString()))
                                        {
                                            IWebElement _IWebElementDocketNo = _IWebDriver.FindElement(By.Id("docket"));
                                            _IWebElementDocketNo.SendKeys(lstApplicationData[1].Value.ToString());
                                        }

                                        // FirstNamedInventor must supply at least three children,
                                        // read as first, middle and last name; an empty one is
                                        // skipped, but a missing one throws on indexing.
                                        var lstFirstNamedInventor = xmldocUserInfo.Descendants("FirstNamedInventor").Elements().ToList();


                                        if (!String.IsNullOrEmpty(lstFirstNamedInventor[0].Value.ToString()))
                                        {
                                            IWebElement _IWebElementFirstName = _IWebDriver.FindElement(By.Id("firstname"));
                                            _IWebElementFirstName.SendKeys(lstFirstNamedInventor[0].Value.ToString());
                                        }

                                        if (!String.IsNullOrEmpty(lstFirstNamedInventor[1].Value.ToString()))
                                        {
                                            IWebElement _IWebElementMiddleName = _IWebDriver.FindElement(By.Id("middlename"));
                                            _IWebElementMiddleName.SendKeys(lstFirstNamedInventor[1].Value.ToString());
                                        }

                                        if (!String.IsNullOrEmpty(lstFirstNamedInventor[2].Value.ToString()))
                                        {
                                            IWebElement _IWebElementLastName = _IWebDriver.FindElement(By.Id("lastname"));
                                            _IWebElementLastName.SendKeys(lstFirstNamedInventor[2].Value.ToString());
                                        }


                                        //Correspondence Address 
                                        var lstCorrAddress = xmldocUserInfo.Descendants("CorrespondenceAddress").Elements().ToList();

                                        if (!String.IsNullOrEmpty(lstCorrAddress[1].Value.ToString()))
                                        {
                                            IWebElement _IWebElementCustomNo = _IWebDriver.FindElement(By.Id("corr1"));
                                            _IWebElementCustomNo.Click();

                                            IWebElement _IWebElementCustomAdd = _IWebDriver.FindElement(By.Id("custno"));
                                            _IWebElementCustomAdd.SendKeys(lstCorrAddress[1].Value.ToString());
                                        }
                                        else
                                        {
                                            IWebElement _IWebElementCorrAddr = _IWebDriver.FindElement(By.Id("corr2"));
                                            _IWebElementCorrAddr.Click();

                                            // The typed address needs ten
                                            // CorrespondenceAddressValue children, mapped in order
                                            // to c1 to c5, stateSelected, countrySelected, c6, c9
                                            // and c10. Each non-empty value is typed and each
                                            // empty one is skipped.
                                            var lstCorrAddValue = xmldocUserInfo.Descendants("CorrespondenceAddressValue").Elements().ToList();

                                            if (!String.IsNullOrEmpty(lstCorrAddValue[0].Value.ToString()))
                                            {
                                                IWebElement _IWebElementAddress1 = _IWebDriver.FindElement(By.Id("c1"));
                                                _IWebElementAddress1.SendKeys(lstCorrAddValue[0].Value.ToString());
                                            }

                                            if (!String.IsNullOrEmpty(lstCorrAddValue[1].Value.ToString()))
                                            {
                                                IWebElement _IWebElementAddress2 = _IWebDriver.FindElement(By.Id("c2"));
                                                _IWebElementAddress2.SendKeys(lstCorrAddValue[1].Value.ToString());
                                            }

                                            if (!String.IsNullOrEmpty(lstCorrAddValue[2].Value.ToString()))
                                            {
                                                IWebElement _IWebElementAddress3 = _IWebDriver.FindElement(By.Id("c3"));
                                                _IWebElementAddress3.SendKeys(lstCorrAddValue[2].Value.ToString());
                                            }

                                            if (!String.IsNullOrEmpty(lstCorrAddValue[3].Value.ToString()))
                                            {
                                                IWebElement _IWebElementAddress4 = _IWebDriver.FindElement(By.Id("c4"));
                                                _IWebElementAddress4.SendKeys(lstCorrAddValue[3].Value.ToString());
                                            }

                                            if (!String.IsNullOrEmpty(lstCorrAddValue[4].Value.ToString()))
                                            {
                                                IWebElement _IWebElementAddress5 = _IWebDriver.FindElement(By.Id("c5"));
                                                _IWebElementAddress5.SendKeys(lstCorrAddValue[4].Value.ToString());
                                            }

                                            if (!String.IsNullOrEmpty(lstCorrAddValue[5].Value.ToString()))
                                            {
                                                // State and country are entered with SendKeys like
                                                // the text fields, so the XML value must match what
                                                // the control accepts as typed input.
                                                IWebElement _IWebElementState = _IWebDriver.FindElement(By.Id("stateSelected"));
                                                _IWebElementState.SendKeys(lstCorrAddValue[5].Value.ToString());
                                            }

                                            if (!String.IsNullOrEmpty(lstCorrAddValue[6].Value.ToString()))
                                            {
                                                IWebElement _IWebElementCountry = _IWebDriver.FindElement(By.Id("countrySelected"));
                                                _IWebElementCountry.SendKeys(lstCorrAddValue[6].Value.ToString());
                                            }

                                            if (!String.IsNullOrEmpty(lstCorrAddValue[7].Value.ToString()))
                                            {
                                                IWebElement _IWebElementZip = _IWebDriver.FindElement(By.Id("c6"));
                                                _IWebElementZip.SendKeys(lstCorrAddValue[7].Value.ToString());
                                            }

                                            if (!String.IsNullOrEmpty(lstCorrAddValue[8].Value.ToString()))
                                            {
                                                IWebElement _IWebElementName1 = _IWebDriver.FindElement(By.Id("c9"));
                                                _IWebElementName1.SendKeys(lstCorrAddValue[8].Value.ToString());
                                            }

                                            if (!String.IsNullOrEmpty(lstCorrAddValue[9].Value.ToString()))
                                            {
                                                IWebElement _IWebElementName2 = _IWebDriver.FindElement(By.Id("c10"));
                                                _IWebElementName2.SendKeys(lstCorrAddValue[9].Value.ToString());
                                            }
                                        }

                                        // Submit is fetched again on the current page, not reused
                                        // from the earlier click.
                                        IWebElement _IWebElementFinalSubmitTop = _IWebDriver.FindElement(By.Id("Submit"));
                                        _IWebElementFinalSubmitTop.Click();

                                        Console.WriteLine("Files upload & validating process..");
                                        // The upload runs on the same driver, and only after this
                                        // final Submit, so FilesSubmitted expects the upload page
                                        // to follow this click.
                                        FilesSubmitted(_IWebDriver);
                                    }
                                }
                                else if (lstApplication[0].Value == "2")
                                {
                                    //Click Existing Application
                                    _IWebElementExistApp.Click();
                                }
                            }
                        }

            }
            catch (Exception wex)
            {
                throw wex;
            }
            finally
            {
                _IWebDriver = null;
            }
        }

        /// <summary>
        /// Fill the files & categoreis to PAIR site.
        /// </summary>
        public void FilesSubmitted(IWebDriver _IWebDriver)
        { 
            // Does nothing unless both the category and file XML files exist. Any failure while
            // adding files is rethrown to fnFetchWebDataChrome, and in that case Upload & Validate
            // is never clicked.
            try
            {
                if (File.Exists(PAIRCategories_xml) && File.Exists(PAIRAttFiles_xml))
                {
                    XDocument xmldocCat = XDocument.Load(PAIRCategories_xml);
                    XDocument xmldocFiles = XDocument.Load(PAIRAttFiles_xml);
  
                    // Each child of a PairCategory element is one category, and its element name
                    // is the text typed into every Category field for that category.
                    List<XElement> lstCat = xmldocCat.Descendants("PairCategory").Elements().ToList();

                    // One counter is shared by categories and descriptions, so nodes are numbered
                    // depth-first. For categories A (descriptions a1, a2) and B (description b1),
                    // the numbers are A=1, a1=2, a2=3, B=4 and b1=5. Files are looked up only for
                    // descriptions, so Node2, Node3 and Node5 are matched, and Node1 and Node4
                    // never are.
                    int TreeUniqueKey = 0;

                     // Index of the next upload row across all categories and descriptions; the
                     // first file uses upld0, Category_0 and DocDescription_0, and each added file
                     // moves it up by one.
                     int CountSuffix = 0;
                     lstCat.ForEach((Cat) =>
                     {
                         TreeUniqueKey++;
                        string CategoryName = Cat.Name.ToString();
                        // Descriptions are the children of every element with this category name
                        // anywhere in the categories document, including the one under
                        // PairCategory itself.
                        List<XElement> lstDescription = xmldocCat.Descendants(CategoryName).Elements().ToList();
                        lstDescription.ForEach((desc) =>
                        {
                            TreeUniqueKey++;
                            string Description = desc.Value.ToString();
                            // Every files element must carry an ID attribute, because reading
                            // Value on a missing attribute throws NullReferenceException. Several
                            // files may share one node, and each then gets the same category and
                            // description in its own row.
                            List<XElement> lstFiles = xmldocFiles.Descendants("PairFiles").Elements("files").
                                                        Where(ele => ele.Attribute("ID").Value == "Node" + TreeUniqueKey).ToList();
                              lstFiles.ForEach((files) =>
                              {
                                    // A fresh three-minute wait is built for each file and follows
                                    // a fixed three-second pause. The second file, for instance,
                                    // polls for upld1 until it appears or the wait times out.
                                    WebDriverWait wait = new WebDriverWait(_IWebDriver, new TimeSpan(0, 3, 0)); // wait 3 minutes for page to load till then.
                                    Thread.Sleep(3000);
                                    IWebElement _IWebElementAttachment = wait.Until(drv => drv.FindElement(By.Id("upld" + CountSuffix)));
                                    // The file element's text is sent to the upld input as its
                                    // value, so it must be a path the browser machine can read.
                                    _IWebElementAttachment.SendKeys(files.Value.ToString());
                                    Thread.Sleep(1000);
                                    IWebElement _IWebElementCategory = _IWebDriver.FindElement(By.Name("Category_" + CountSuffix));
                                    _IWebElementCategory.SendKeys(CategoryName);
                                    Thread.Sleep(1000);
                                    IWebElement _IWebElementDescription = _IWebDriver.FindElement(By.Name("DocDescription_" + CountSuffix));
                                    _IWebElementDescription.SendKeys(Description);
                                    Thread.Sleep(1000);
                                    // The Add File button is found by its value text, and it is
                                    // clicked once per file before CountSuffix moves on to the
                                    // next row's names.
                                    IWebElement _IWebElementAdd = _IWebDriver.FindElement(By.CssSelector("input[value='Add File']"));
                                    _IWebElementAdd.Click();
                                    CountSuffix++;
                                });
                        });
                    });

                    // Clicked once after all files are added, and still clicked when no file entry
                    // matched any node.
                    IWebElement _IWebElementUploadBtn = _IWebDriver.FindElement(By.CssSelector("input[value='Upload & Validate']"));
                    _IWebElementUploadBtn.Click();
                }
            }
            catch (Exception wex)
            {
                throw wex;
            }
        }
        /// <summary>
        /// To read certificate username and password configured in xml file.
        /// </summary>
        public void ReadCertificateSettings()
        { 
            // Leaves both static credential fields as they were when the settings file is missing,
            // has fewer than two children, or has names or values that fail the checks below.
            try
            {
                if (File.Exists(ConfigurationManager.AppSettings["RootPath"] + "CertificateSettings.xml"))
                {
                    XDocument xmldocDictionary = XDocument.Load(ConfigurationManager.AppSettings["RootPath"] + "CertificateSettings.xml");
                    var lstObjects = xmldocDictionary.Descendants("CertificateSettings").Elements().ToList();

                    // Only the first two children of CertificateSettings are examined, and at
                    // least two must be present for either to be read.
                    if (lstObjects.Count > 1)
                    {
                        // The first child must be named CertificatePath and the second
                        // CertificatePassword. Reversing their order, or leaving one empty, leaves
                        // that field unset without an error.
                        if (lstObjects[0].Name.LocalName == "CertificatePath" && !String.IsNullOrEmpty(lstObjects[0].Value))
                        {
                            strCertificatePath = lstObjects[0].Value;
                        }
                        if (lstObjects[1].Name.LocalName == "CertificatePassword" && !String.IsNullOrEmpty(lstObjects[1].Value))
                        {
                            strCertificatePassword = lstObjects[1].Value;
                        }
                    }
                }
            }
            catch (Exception wex)
            {
                throw wex;
            }
        }
    }
}
