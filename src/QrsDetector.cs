using System;
using System.Linq;


namespace TorvoTro
{
    /// <summary>
    /// Feeds one raw sample per call through filtering, a peak detector and adaptive thresholds.
    /// All state lives in fields, so samples must arrive in order at SAMPLE_RATE, and one instance
    /// follows one signal.
    /// </summary>
    public partial class PeakDetector
    {

        //"F" header file defines
        public const Int32 SAMPLE_RATE = 230;			 	      /* sample rate in Hz */
        public const Double MS_PER_SAMPLE = 1000.0 / SAMPLE_RATE; /* sampling interval in msec*/
        /// <summary>
        /// Each MSxx is the sample count nearest to that many milliseconds at SAMPLE_RATE, rounded
        /// by adding 0.5 before truncation: at 230 Hz, MS150 = (int)(34.5 + 0.5) = 35 and MS95 =
        /// 22.
        /// </summary>
        public const Int32 MS10 = (Int32)(SAMPLE_RATE * 0.010 + 0.5);	/* 10 ms detection */
        public const Int32 MS25 = (Int32)(SAMPLE_RATE * 0.025 + 0.5);	/* 25 ms detection */
        public const Int32 MS30 = (Int32)(SAMPLE_RATE * 0.030 + 0.5);	/* 30 ms detection */
        public const Int32 MS80 = (Int32)(SAMPLE_RATE * 0.080 + 0.5);	/* 80 ms detection */
        public const Int32 MS95 = (Int32)(SAMPLE_RATE * 0.095 + 0.5);	/* 95 ms detection */
        public const Int32 MS100 = (Int32)(SAMPLE_RATE * 0.100 + 0.5);	/* 100 ms detection */
        public const Int32 MS125 = (Int32)(SAMPLE_RATE * 0.125 + 0.5);	/* 125 ms detection */
        public const Int32 MS150 = (Int32)(SAMPLE_RATE * 0.150 + 0.5);	/* 150 ms detection */
        public const Int32 MS160 = (Int32)(SAMPLE_RATE * 0.160 + 0.5);	/* 160 ms detection */
        public const Int32 MS175 = (Int32)(SAMPLE_RATE * 0.175 + 0.5);	/* 175 ms detection */
        public const Int32 MS185 = (Int32)(SAMPLE_RATE * 0.185 + 0.5);	/* 185 ms detection */
        public const Int32 MS190 = (Int32)(SAMPLE_RATE * 0.190 + 0.5);	/* 190 ms detection */
        public const Int32 MS195 = (Int32)(SAMPLE_RATE * 0.195 + 0.5);	/* 195 ms detection */
        public const Int32 MS200 = (Int32)(SAMPLE_RATE * 0.200 + 0.5);	/* 200 ms detection */
        public const Int32 MS220 = (Int32)(SAMPLE_RATE * 0.220 + 0.5);	/* 220 ms detection */
        public const Int32 MS250 = (Int32)(SAMPLE_RATE * 0.250 + 0.5);	/* 250 ms detection */
        public const Int32 MS300 = (Int32)(SAMPLE_RATE * 0.300 + 0.5);	/* 300 ms detection */
        public const Int32 MS360 = (Int32)(SAMPLE_RATE * 0.360 + 0.5);	/* 360 ms detection */
        public const Int32 MS450 = (Int32)(SAMPLE_RATE * 0.450 + 0.5);	/* 450 ms detection */
        public const Int32 MS700 = (Int32)(SAMPLE_RATE * 0.700 + 0.5);	/* 700 ms detection */
        public const Int32 MS1000 = (Int32)(SAMPLE_RATE);			/* 1000 ms detection */
        public const Int32 MS1500 = (Int32)(SAMPLE_RATE *1.500 + 0.5); 	/* 1500 ms detection */

        /*definitions for QRS detection used in peak.c*/
        public const Int32 DERIV_LENGTH    = 2;						// Length of the Derivative filter /
        public const Int32 LPBUFFER_LGTH   = 12;						// Low Pass Filter buffer /
        public const Int32 HPBUFFER_LGTH   = 29;						// High Pass Filter buffer /
        public const Int32 WINDOW_WIDTH	   = 18;					// integration window /
        public const Int32 FILTER_DELAY    = 63;	                // filter delay /
        /// <summary>
        /// Also the length of DDBuffer and the wrap point of every index into it, der_check
        /// included.
        /// </summary>
        public const Int32 DER_DELAY       = 104;					// derivitive filter delay /
        /// <summary>
        /// Unlike the MSxx constants this truncates without rounding: 230 × 0.190 = 43.7 gives 43
        /// samples.
        /// </summary>
        public const Int32 PRE_BLANK	   = (Int32)(SAMPLE_RATE * 0.190); // 190 ms blanking period /
        public const Int32 MIN_PEAK_AMP    = 10;					// noise threshold value; units are in A-Ds /
        private const Int32 MEMMOVELEN     = 7;                     // number of buffer entries shifted

        #region class variables

        private QrsFilter qrsFilter = new QrsFilter();

        /// <summary>
        /// Fraction of the gap between the QRS and noise means that is added to the noise mean; see
        /// thresh.
        /// </summary>
        private Double TH = 0.3125;              // Detection threshold as a %      

        private Int32[] DDBuffer = new Int32[(Int32)DER_DELAY];  // Buffer holding derivative data
        private Int32 der_check = DER_DELAY;   // Length of the derivative buffer
        private Int32 DDPtr;				// Buffer pointer

        private Int32 Dly;					// Used for delay calculations

        private Int32 minIndex;             // Index of minimum in DDBuffer around peak
        private Int32 maxIndex;             // Index of maximum in DDBuffer around peak

        private Int32 minIndex1;            // Index of first minimum in DDBuffer around peak
        private Int32 maxIndex1;            // Index of first maximum in DDBuffer around peak
        private Int32 minIndex2;            // Index of second minimum in DDBuffer around peak
        private Int32 maxIndex2;            // Index of second maximum in DDBuffer around peak
        private Int32 lengthMin1;           // Length of min in DDBuffer around peak, first possible peak
        private Int32 lengthMax1;           // Length of max in DDBuffer around peak, first possible peak
        private Int32 lengthMin2;           // Length of min in DDBuffer around peak, second possible peak
        private Int32 lengthMax2;           // Length of max in DDBuffer around peak, second possible peak
        private Int32 pass;                 // Local variable during peak signature detection
        private Int32 peak1;                // Peak width of first possible peak
        private Int32 peak2;                // Peak width of second possible peak

        private Int32 nextMinIndex;         // Index of the minimum of the derivative pair, second half of peak
        private Int32 beatStart;            // Start of the peak above threshold in the derivative buffer 
        private Int32 beatEnd;              // End of the peak above threshold in the derivative buffer
        private Int32 beatMax;              // Maximum of the derivative buffer
        private Int32 beatMin;              // Minimum of the derivative buffer (absolute value)
        private Int32 beatWidth;            // Width of the peak above threshold in the derivative buffer
        private Int32 beatCount;            // Counter (in samples) for the width of the peak
        private Int32 beatLength;           // Length in area under the peak  
        private Int32 beatWidthTimeLimit;   // Limit based on beat width

        private Int32 det_thresh;	    	// Detection threshold 
        /// <summary>
        /// Counts the learning seconds stored in qrsbuf; reaching 8 ends learning.
        /// </summary>
        private Int32 qpkcnt;		    	// Buffer holding first eight buffer peaks
        private Int32 rsetCount;	    	// Used for reset of blank period

        private Int32 nmean,qmean,rrmean;	// Calculated means
        private Int32 count;		    	// Samples since last detected QRS
        private Int32 sbcount = MS1500;   	// Missed beat counter (sbcount = mean rr interval * 1.5]
        private Int32 sbpeak;		    	// Maximum value of missed beat peak buffer
        private Int32 sbloc;		    	// Buffer location of missed beat peak

        private Int32[] noise = new Int32[ 8 ];
        private Int32[] rrbuf = new Int32[ 8 ];
        private Int32[] rsetBuff = new Int32[ 8 ];

        private Int32 maxder;               // Maximum of derivative of the beat
        private Int32 lastmax;              // Maximum of derivative of the last beat

        private Int32 initBlank;	    	// To initialize integrator to largest peak in 8beats /
        private Int32 initMax;		    	// Reset blanking period to largest peak in 1.5s /
        private Int32 preBlankCnt;          // Pre-blanking

        private Int32 tempPeak;             // Temporary peak

        private Int32 max;                  // max of peak detector integrator
        private Int32 timeSinceMax;         // time since max of peak detector integrator
        private Int32 lastDatum;            // used in peak detector integrator

        #endregion

        #region constructor and destructor
        /// <summary>
        /// The QRS part of the PeakDetector constructor.
        /// </summary>
        private void QrsInit()
        {
            // Resets every buffer and filter, and also feeds one zero sample through the chain, so
            // count and initBlank start at 1.
            this.QRSDet( 0, 1 );
        }

        ~PeakDetector()
        {
        }
        #endregion

        /// <summary>
        /// The Pan - Tompkins for peak detection.
        /// </summary>
        /// <param name="datum">raw ecg signal</param>
        /// <param name="init">nonzero to initialize the detector</param>
        /// <returns>0 if QRS not detected, otherwise the detection delay in samples</returns>
        public Int32 QRSDet( Int32 datum, Int32 init )
        {
            Int32 fdatum;
            Int32 qrsRet = 0;
            // Pass datum through the linear filter (fdatum) and through the derivative
            // filter, whose result is stored in the current DDBuffer location.

            if( init != 0 )
            {
                // Histories start as zero noise and one-second RR intervals (SAMPLE_RATE samples),
                // so rrmean begins at one second.
                for( Int32 i = 0; i < 8; i++ )
                {
                    noise[ i ] = 0; 	// Initialize noise buffer
                    rrbuf[ i ] = SAMPLE_RATE; 	//and R-to-R interval buffer
                }
                qpkcnt = maxder = lastmax = count = sbpeak = 0;
                initBlank = initMax = preBlankCnt = DDPtr = 0;
                sbcount = MS1500;
                beatWidthTimeLimit = 0;
                beatLength = 0;
                qrsFilter.QRSFilter( 0, 1 ); 	// Initialize the filters and the derivative
                this.Peak( 0, 1 );
            }

            fdatum = qrsFilter.QRSFilter( datum, 0 ); 	// Filter data

            // Line above calls linear filter to filter the sample and assign it to fdatum.
            // Process every sample through the derivative filter
            Int32 pkpk = this.Peak( fdatum, 0 ); 	// Calculates peak from fdatum.

            // Peaks under MIN_PEAK_AMP are dropped before pre-blanking, so they neither start a
            // candidate nor count as noise.
            if( pkpk < MIN_PEAK_AMP ) //threshold
                pkpk = 0;
            // The derivative buffer takes the raw datum, not fdatum. BLSCheck and PeakWidthDet
            // read it later as a ring of DER_DELAY entries.
            DDBuffer[ DDPtr ] = qrsFilter.deriv1( datum, 0 ); // Stores deriv data
            this.GetWidth( DDBuffer[ DDPtr ] ); // update our "beat" data

            // After the increment DDPtr points at the oldest entry, which is where BLSCheck starts
            // its scan.
            if( ( ++DDPtr ) == DER_DELAY )	// Increment buffer ptr
                DDPtr = 0;

            Int32 foundPeak = 0;                // used to signify peak detected

            // Pre-blanking holds a peak as tempPeak for PRE_BLANK (43) samples. A larger peak
            // inside that span replaces it and restarts the count; a smaller one is ignored.
            // foundPeak is set only when the count runs out, so of peaks closer than about 190 ms
            // only the largest is reported.
            if( pkpk != 0 && preBlankCnt == 0 )
            {
                tempPeak = pkpk;
                preBlankCnt = PRE_BLANK;
            }
            else if( pkpk == 0 && preBlankCnt != 0 )
            {
                if( --preBlankCnt == 0 )
                    foundPeak = tempPeak;
            }
            else if( pkpk != 0 )
            {
                if( pkpk > tempPeak )
                {
                    tempPeak = pkpk;
                    preBlankCnt = PRE_BLANK;
                }
                else if( --preBlankCnt == 0 )
                    foundPeak = tempPeak;
            }


            if( qpkcnt < 8 ) //if we haven't got 8 seconds worth of peaks
            {
                count++;
                // During learning a found peak restarts count at WINDOW_WIDTH, so the first RR
                // interval is measured from the last peak seen.
                if( foundPeak > 0 ) //is this PVC protection?
                    count = WINDOW_WIDTH;

                // 230 samples is one second at SAMPLE_RATE. Each second's largest found peak
                // (initMax) fills the next qrsbuf slot.
                if( ++initBlank == 230 ) // 1 second is up
                {
                    initBlank = 0;
                    qrsbuf[ qpkcnt ] = initMax;
                    initMax = 0;
                    qpkcnt ++;
                    if( qpkcnt == 8 ) // 8 seconds are up
                    {

                        // After learning, thresholds start from the learned peaks with zero noise.
                        // det_thresh becomes 0.3125 × qmean, rrmean one second, and searchback may
                        // fire after MS1500 + MS150 = 380 samples.
                        qmean = this.mean( qrsbuf, 8 );
                        nmean = 0;
                        rrmean = SAMPLE_RATE;
                        sbcount = MS1500 + MS150;

                        //the LTW algorithm - Begin
                        det_thresh = this.thresh( qmean, nmean );
                        // the LTW algorithm - End
                    }
                }
                if( foundPeak > initMax ) // Save maximum since last reset
                    initMax = foundPeak;
            }
            else
            {	// If 8 seconds are up and QRS is found
                // More than 200 ms expired and peak is over
                // threshold - choose larger of pk and QRS and send
                // to integrator.
                count ++;

                // Only peaks whose surrounding derivative slopes are balanced (BLSCheck returns 0)
                // go further; others count as neither beat nor noise.
                if( foundPeak > 0 &&
                    this.BLSCheck( DDBuffer, DDPtr, ref maxder ) == 0
                  )
                {
                    // A peak passes when the strongest rise-fall pair in the derivative is wider
                    // than 8 samples (about 35 ms). The runner-up pair is tried only when the
                    // first is too narrow. If BLSCheck found no pair, pass stays 1.
                    pass = 1;
                    if( maxIndex1 != -1 && minIndex1 != -1 )
                    {
                        // if we found a valid peak
                        peak1 = PeakWidthDet( minIndex1, maxIndex1 );
                        pass = ( peak1 > 8 ) ? 1 : 0;
                    }
                    if( pass == 0 && peak1 <= 8 
                        && maxIndex2 != -1 && minIndex2 != -1 )
                    {
                        // if we found a valid peak and it's too narrow
                        peak2 = PeakWidthDet( minIndex2, maxIndex2 );
                        pass = ( peak2 > 8 ) ? 1 : 0;
                    }

                    if( ( foundPeak > det_thresh ) && (pass != 0) )
                    {
                        // Accept peak if > threshold and 200 ms expired
                        // Increment cnt if > threshold
                        Array.Copy( qrsbuf, 1, qrsbuf, 0, 7 );
                        qrsbuf[ 0 ] = foundPeak;  // place newest qrs in buffer
                        qmean = this.mean( qrsbuf, 8 );
                        det_thresh = this.thresh( qmean, nmean );

                        Array.Copy( rrbuf, 1, rrbuf, 0, 7 ); // do rr average
                        // The stored interval subtracts the WINDOW_WIDTH that count restarts at.
                        rrbuf[ 0 ] = count - WINDOW_WIDTH;
                        rrmean = this.mean( rrbuf, 8 );
                        // The searchback deadline is 1.5 × rrmean + WINDOW_WIDTH: an rrmean of 184
                        // gives 184 + 92 + 18 = 294 samples.
                        sbcount = rrmean + ( rrmean >> 1 ) + WINDOW_WIDTH;//changed m100of mean 06/20/2001

                        count = WINDOW_WIDTH;
                        sbpeak = 0;
                        lastmax = maxder;//save for searchback
                        maxder = 0;

                        // A beat found above threshold always reports FILTER_DELAY + WINDOW_WIDTH
                        // = 81 samples of delay.
                        qrsRet = FILTER_DELAY + WINDOW_WIDTH;

                        // Clearing rsetCount postpones the eight-second relearning below for as
                        // long as beats keep being accepted.
                        initBlank = initMax = rsetCount = 0;
                    }
                    else if( pass != 0 )
                    {
                        // Accept peak if <= threshold and 200 ms expired,
                        // but only consider for noise (NPK)
                        Array.Copy( noise, 1, noise, 0, 7 );
                        noise[ 0 ] = foundPeak; // store in noise buffer
                        nmean = this.mean( noise, 8 );
                        det_thresh = this.thresh( qmean, nmean );
                        //Save if there is no peak above thresh in 360 ms to use for 
                        //searchback, but wait until 200 ms so as to not find
                        //the same peak later
                        if( foundPeak > sbpeak && ( count - WINDOW_WIDTH ) >= MS360 )
                        {
                            // A noise peak is kept for searchback only when it comes at least
                            // MS360 (83) samples after the last beat, and only the largest one is
                            // kept. sbloc is its interval from that beat.
                            sbpeak = foundPeak;
                            sbloc = count - WINDOW_WIDTH;
                        }
                    }
                }


                // Test for searchback condition. If a peak is found, after 1.66 times
                // the mean R-to-R interval, it is considered a "probable" beat and the
                // peak is accepted if above one-half the DATA threshold. Since it
                // already waited 200 msec, it looks back in time to test for this peak.
                if( count > sbcount && ( sbpeak > ( det_thresh >> 1 ) ) )
                {
                    // Accept potential peak as a QRS since it is above one-half
                    //threshold and we had to go back in time to fnd it
                    Array.Copy( qrsbuf, 1, qrsbuf, 0, 7 ); // Place newest qrs in
                    // Searchback fires once count exceeds sbcount and the stored candidate exceeds
                    // half of det_thresh. The candidate is then taken as a beat at sbloc.
                    qrsbuf[ 0 ] = sbpeak;
                    // buffer and compute
                    qmean = this.mean( qrsbuf, 8 ); 		// new estimate threshold
                    det_thresh = this.thresh( qmean, nmean );

                    Array.Copy( rrbuf, 1, rrbuf, 0, 7 ); // do rr average
                    rrbuf[ 0 ] = sbloc;
                    rrmean = this.mean( rrbuf, 8 );
                    sbcount = rrmean + ( rrmean >> 1 ) + WINDOW_WIDTH;//changed m100of mean 06/20/2001

                    // count becomes the number of samples since the candidate, and the returned
                    // delay adds only FILTER_DELAY. Example: count 300 and sbloc 200 give count
                    // 100 and a return of 163.
                    qrsRet = count = count - sbloc; // now that we have a peak we have to make sure
                    qrsRet += FILTER_DELAY;			// we take into count the time it took to find it

                    sbpeak = 0;
                    lastmax = maxder;//save for searchback
                    maxder = 0;
                    initBlank = initMax = rsetCount = 0;
                }

            }

            if( qpkcnt == 8 )
            {	// After 8 seconds are up and QRS is found if
                // no eight beat buffer, update reset buffers
                if( ++initBlank == SAMPLE_RATE ) // One second passed
                {
                    initBlank = 0;
                    // Each second's largest found peak goes into rsetBuff. Every accepted beat
                    // clears rsetCount, so reaching 8 means eight seconds without one; thresholds
                    // are then relearned from these peaks as at start-up.
                    rsetBuff[ rsetCount ] = initMax; 	// Update reset buffer with max
                    initMax = 0;
                    rsetCount ++;

                    if( rsetCount == 8 ) // Eight seconds passed
                    {
                        for( Int32 i = 0; i < 8; i++ )
                        {
                            qrsbuf[ i ] = rsetBuff[ i ];
                            noise[ i ] = 0;
                        }

                        qmean = this.mean( rsetBuff, 8 );
                        nmean = 0;
                        rrmean = SAMPLE_RATE;
                        sbcount = MS1500 + MS150;

                        //the LTW algorithm - Begin
                        det_thresh = this.thresh( qmean, nmean );
                        //the LTW algorithm - End

                        initBlank = initMax = rsetCount = 0;
                    }
                }

                if( foundPeak > initMax ) // Reset holds maximum peak
                    initMax = foundPeak;
            }

            return qrsRet;	// Return 0 if no peak. If a peak is found, return
        }	  		// the delay at which it was detected


        /// <summary>
        /// Peak signal through integrator
        /// </summary>
        /// <param name="datum"></param>
        /// <param name="init"></param>
        /// <returns></returns>
        private Int32 Peak( Int32 datum, Int32 init )
        {
            Int32 peak = 0;

            if( init != 0 )
            {
                max = timeSinceMax = 0;
            }
            // timeSinceMax counts only after a maximum has started it; 0 means idle.
            if( timeSinceMax > 0 ) timeSinceMax++;
            if( ( datum > lastDatum ) && ( datum > max ) )
            {
                max = datum;
                if( max > 2 )
                    timeSinceMax = 1;
            }
            else if( datum < ( max >> 1 ) )
            {
                peak = max;
                max = 0;
                timeSinceMax = 0;
                Dly = 0;
            }
            else if( timeSinceMax > MS95 )
            {
                peak = max;
                max = 0;
                timeSinceMax = 0;
                Dly = 3;
            }
            lastDatum = datum;
            return ( peak );
        }

        /// <summary>
        /// Calculate mean
        /// </summary>
        /// <param name="array"></param>
        /// <param name="datnum"></param>
        /// <returns></returns>
        private Int32 mean( Int32[] array, Int32 datnum )
        {
            Int32 mean;
            Int32 sum = 0;

            for( Int32 i = 0; i < datnum; i++ )
                sum += array[ i ];
            mean = sum / datnum;
            return ( mean );
        }

        /// <summary>
        ///  THRESH threshold calculation
        ///  Uses QRS and Noise Peaks to calculate threshold using the
        /// ECG_Gen formula.
        /// </summary>
        /// <param name="qmean"></param>
        /// <param name="nmean"></param>
        /// <returns></returns>
        private Int32 thresh( Int32 qmean, Int32 nmean )
        {
            Int32 thrsh, dmed;
            dmed = qmean - nmean;
            Double temp = dmed;
            temp *= TH;
            dmed = (Int32)temp;
            thrsh = nmean + dmed;
            return ( thrsh );
        }

        /// <summary>
        /// Steep slope and baseline-shift detection
        /// </summary>
        /// <param name="dBuf"></param>
        /// <param name="dbPtr"></param>
        /// <param name="maxder"></param>
        /// <returns>0 if the slopes around the peak are balanced, otherwise 1</returns>
        private Int32 BLSCheck( Int32[] dBuf, Int32 dbPtr, ref Int32 maxder )
        {
            Int32 max = 0;
            Int32 min = 0;
            Int32 maxt = 0;
            Int32 mint = 0;
            Int32 maxDer, minDer, maxDer1, minDer1, maxDer2, minDer2;
            Int32 lengthMax, lengthMin;

            lengthMin = lengthMax = lengthMin1 = lengthMax1 = lengthMin2 = lengthMax2 = 0;
            maxDer1 = maxDer2 = minDer1 = minDer2 = 0;

            minIndex1 = maxIndex1 = minIndex2 = maxIndex2 = -1;

            // Point before start of QRS
            Int32 readIndex = dbPtr;

            maxDer = minDer = this.minIndex = this.maxIndex = 0;
            Boolean maxFound = false;
            Boolean minFound = false;

            for( Int32 i = 0; i < MS220; i++ )
            {
                Int32 buffDatum = dBuf[ readIndex ];
                // A positive sample after both a rise and a fall closes the pair. minDer and
                // lengthMin are negated so the pair is ranked by magnitude.
                if( ( minFound ) && ( maxFound ) && ( buffDatum > 0 ) )
                {
                    minDer       = -minDer;
                    lengthMin    = -lengthMin;

                    if( ( maxDer1 + minDer1 ) < ( maxDer + minDer ) )
                    {
                        maxDer2 = maxDer1;
                        minDer2 = minDer1;
                        maxIndex2 = maxIndex1;
                        minIndex2 = minIndex1;
                        lengthMax2 = lengthMax1;
                        lengthMin2 = lengthMin1;
                        maxDer1 = maxDer;
                        minDer1 = minDer;
                        maxIndex1 = maxIndex;
                        minIndex1 = minIndex;
                        lengthMax1 = lengthMax;
                        lengthMin1 = lengthMin;
                    }
                    else if( ( maxDer2 + minDer2 ) < ( minDer + maxDer ) )
                    {
                        maxDer2 = maxDer;
                        minDer2 = minDer;
                        maxIndex2 = maxIndex;
                        minIndex2 = minIndex;
                        lengthMax2 = lengthMax;
                        lengthMin2 = lengthMin;
                    }

                    lengthMax = lengthMin = 0;
                    maxDer = minDer = this.minIndex = this.maxIndex = 0;
                    maxFound = minFound = false;

                }

                if( buffDatum > maxDer )
                {
                    maxFound = true;
                    maxDer = buffDatum;
                    maxIndex = readIndex;
                }
                else if( ( maxFound ) && ( buffDatum < minDer ) )
                {
                    minFound = true;
                    minDer = buffDatum;
                    minIndex = readIndex;
                }

                // wider max and min calculations for PVC handling
                if( buffDatum > max )
                {
                    // The overall extremes ignore pairing. maxt and mint are scan offsets, not
                    // buffer indices, so their difference needs no wrap.
                    maxt = i;
                    max = buffDatum;
                }
                else if( buffDatum < min )
                {
                    mint = i;
                    min = buffDatum;
                }

                if( ( maxFound ) && ( buffDatum > 0 ) )
                {
                    lengthMax += buffDatum;
                }
                else if( ( maxFound ) && ( buffDatum < 0 ) )
                {
                    lengthMin += buffDatum;
                }

                if( ++readIndex == DER_DELAY )
                    readIndex = 0;
            }

            // The pair still open at the end is ranked the same way; if its fall was never seen,
            // minDer is 0.
            lengthMin = -lengthMin;
            minDer = -minDer;

            if( ( maxDer1 + minDer1 ) < ( maxDer + minDer ) )
            {
                maxDer2 = maxDer1;
                minDer2 = minDer1;
                maxIndex2 = maxIndex1;
                minIndex2 = minIndex1;
                lengthMax2 = lengthMax1;
                lengthMin2 = lengthMin1;
                maxDer1 = maxDer;
                minDer1 = minDer;
                maxIndex1 = maxIndex;
                minIndex1 = minIndex;
                lengthMax1 = lengthMax;
                lengthMin1 = lengthMin;
            }
            else if( ( maxDer2 + minDer2 ) < ( minDer + maxDer ) )
            {
                maxDer2 = maxDer;
                minDer2 = minDer;
                maxIndex2 = maxIndex;
                minIndex2 = minIndex;
                lengthMax2 = lengthMax;
                lengthMin2 = lengthMin;
            }

            maxder = maxDer1;	// Assign comparison block output to maxder
            min = -min;         // Absolute value of the minimum

            // We also check for a steep slope within 150ms after the peak 
            // to judge slope steepness.

            // Check for shift in the baseline or steep slope
            if( ( max > ( min >> 3 ) ) && ( min > ( max >> 3 ) ) &&
                ( Math.Abs( maxt - mint ) < MS150 ) &&
                pass != 0 )
            {
                pass = 1;
            }
            else
            {
                pass = 0;
            }

            if( ( max > ( min >> 3 ) ) && ( min > ( max >> 3 ) ) &&
                ( Math.Abs( maxt - mint ) < MS150 ) )
                return 0;
            else return 1;
        }


        /// <summary>
        /// Peak width determination implementation for two cases:
        /// case 1 --> the minimum follows the maximum within 150 ms
        /// case 2 --> otherwise
        /// </summary>
        private Int32 PeakWidthDet( Int32 minStart, Int32 maxStart )
        {
            Int32 Begin = 0;
            Int32 MinSlope = 0;
            const Int32 thresh = 5;

            //figure out on what side of the window we are
            Int32 peak_case;

            // Case 1 applies when the minimum follows the maximum by at most MS150 (35) samples,
            // counting the wrap: max 100 and min 10 give 10 + 104 - 100 = 14.
            if( ( minStart > maxStart ) && ( minStart - maxStart <= MS150 ) ||
                ( minStart < maxStart ) && ( minStart + der_check - maxStart <= MS150 ) )
            {
                peak_case = 1;
            }
            else
            {
                peak_case = 2;
            }

            if( peak_case == 1 )
            {
                Int32 t = 0;

                //go back and look for a steep upslope from the maxium of the peak
                Int32 flag = 0;
                while( flag == 0 && t < 30 )
                {
                    //remember that max comes before min in our buffer, because the shown above min comes later in time
                    Int32 index_0 = ( maxStart + der_check - t ) % der_check;
                    if( DDBuffer[ index_0 ] <= thresh ) //found the beginning of the steep upslope
                    {
                        flag = 1;
                        Begin = index_0;
                    }
                    t++;
                }

                t = 0;

                //find the end of the steep slope
                flag = 0;
                while( flag == 0 && t < 30 )
                {
                    Int32 index_0 = ( minStart + t ) % der_check;
                    if( DDBuffer[ index_0 ] >= -thresh ) //found the end of the steep slope
                    {
                        flag = 1;
                        MinSlope    = index_0;
                    }
                    t++;
                }
            } // if peak_case == 1

            if( peak_case == 2 )
            {
                Int32 t = 0;

                //go forward from the maxium of the peak
                Int32 flag = 0;
                while( flag == 0 && t < 30 )
                {
                    Int32 index_0 = ( maxStart + t ) % der_check;
                    if( DDBuffer[ index_0 ] <= thresh )
                    {
                        flag        = 1;
                        MinSlope    = index_0;
                    }
                    t++;
                }

                t = 0;

                //go back from the minimum of the peak
                flag = 0;
                while( flag == 0 && t < 30 )
                {
                    Int32 index_0 = ( minStart + der_check - t ) % der_check;
                    if( DDBuffer[ index_0 ] >= -thresh )
                    {
                        flag    = 1;
                        Begin   = index_0;
                    }
                    t++;
                }

            } // if peak_case == 2

            // Moves the end past the start: Begin 100 and MinSlope 6 make MinSlope 110, so the
            // width is 10.
            while( Begin > MinSlope )
                MinSlope += der_check;

            return ( MinSlope - Begin );
        }		


        /// <summary>
        /// returns divergence between two numbers in percent
        /// </summary>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        /// <returns></returns>
        private Int32 DivGreaterPerc( Int32 val1, Int32 val2 )
        {
            if( ( val1 == 0 ) || ( val2 == 0 ) )
                return 1000;

            if( val1 > val2 )
                return ( ( ( ( val1 - val2 ) << 6 ) / val1 ) );
            else
                return ( ( ( ( val2 - val1 ) << 6 ) / val2 ) );
        }

        /// <summary>
        /// Determines the width of the peak above threshold in samples
        /// to differentiate between beats and artifacts
        /// </summary>
        /// <param name="dtAmp"></param>
        /// <returns></returns>
        private Int32 GetWidth( Int32 dtAmp )
        {
            ++beatCount;
            --beatWidthTimeLimit;

            if( ( dtAmp >= 5 ) && ( beatStart == 0 ) )  	// New beat starts
            {
                beatLength += dtAmp;
                beatMax     = dtAmp;
                beatStart   = 1;
                beatEnd     = 0;
                beatCount   = 0;
                beatLength  = 0;
            }
            else if( ( dtAmp  > 0 ) && ( beatStart != 0 ) ) // Continue the same beat
            {
                beatLength  += dtAmp;
                if( dtAmp  > beatMax )
                    beatMax  = dtAmp;
            }
            else if( ( dtAmp < 0 ) && ( beatStart != 0 ) && ( beatEnd == 0 ) ) // The antidotal end
            {
                beatEnd = 1;
                beatStart = 0;
                beatLength += -dtAmp;
                beatMin = -dtAmp;
            }
            else if( ( dtAmp < -5 ) && ( beatEnd != 0 ) ) // The slew is big --> R2 about to start
            {
                beatStart = 0;
                beatLength += -dtAmp;
                if( -dtAmp > beatMin )
                    beatMin  = -dtAmp;

                if( ( beatCount > 8 ) && ( beatMin + beatMax > MS175 ) ) 	// if one beat is wider than
                {							// the width time limit then
                    beatWidthTimeLimit = MS160; 		// width limit applies for a while.
                }
            }
            return ( 0 );
        }
        Int32[] qrsbuf = new Int32[8];
    }
}
