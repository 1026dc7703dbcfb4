/*
 * Scores a set of 19 patient features with small two-layer perceptron networks whose weights and
 * feature ranges come from NewLsiWeightsField. employMLP first scales each feature into the
 * network range. It can then run a pre-classification network that chooses between the mlpB
 * weights and the mlpA-based weights. Finally it feeds the features through the chosen network,
 * and calculateOutput computes every node. The chosen weights are stored in the shared weights
 * field, so that field holds the set used by the last call.
 */
using System;

namespace TorvoTro
{
    /// <summary>
    /// Calculation engine for determining the new Lsi.
    /// </summary>
    public class NewLsiCalculationsField
    {
        private const long classId = 25;
        private const int BAD_VALUE = -999;

        public const int numFeatures = 19;
        public const int numHiddenNodes = 10;

        public bool PRE_CLASSIFICATION = true;

        public bool writeString;

        /// <summary>
        /// Both fields default to the mlpA weights, and employMLP picks between them by whether the
        /// first value was missing.
        /// </summary>
        public double[][] weightsForNoGCS = NewLsiWeightsField.mlpA_Weights;
        public double[][] weightsForGCS = NewLsiWeightsField.mlpA_Weights;
        /// <summary>
        /// Row 0 holds the output node's bias and its numHiddenNodes weights. Rows 1 to
        /// numHiddenNodes each hold one hidden node's bias and its numFeatures weights.
        /// </summary>
        public double[][] weights;

        private double[] meanFeatures = NewLsiWeightsField.fieldMeans;
        public double[] minFeatures = NewLsiWeightsField.fieldMins;
        public double[] maxFeatures = NewLsiWeightsField.fieldMaxs;

        /// <summary>
        /// Employ a Multi-Layer Perceptron neural network model to calculate the new Lsi.
        /// </summary>
        /// <param name="values">Values, refer to comments within function for proper order.</param>
        /// <param name="valueCount"></param>
        /// <param name="toReturn">Calcuated value to be returned.</param>
        /// <param name="absConfRange">Not used.</param>
        public void employMLP(double[] values, int valueCount, ref double toReturn, ref double absConfRange)
        {
            int mlpACount = 0;
            int mlpBCount = 0;
            int callCount = 0;
            double[] inputFeatures = new double[numFeatures];
            double[] features = new double[numFeatures];
            double[] hidden = new double[numHiddenNodes];
            double ptVal = 0;
            double o_PreMLP = 0;
            double oPT = 0;

            double mlpOutput;

            bool hasGCS = false;
            int badValueCount = 0;

            callCount++;
            writeString = false;

            // Handle the first input explicitly.
            double hr = values[0];
            // A missing first value (BAD_VALUE) sets hasGCS, which later selects weightsForNoGCS.
            if (hr == BAD_VALUE)
            {
                hasGCS = true;
                badValueCount++;
            }
            else
            {
                hasGCS = false;
                // Maps [min, max] onto [-1, 1]. With min 40 and max 160 the midpoint is 100 and
                // the half-range is 60, so 130 becomes 0.5.
                hr -= ((maxFeatures[0] + minFeatures[0]) / 2) * 1;
                hr /= ((maxFeatures[0] - minFeatures[0]) / 2) * 1;
            }
            features[0] = hr;

            // Handle all your oter inputs.
            for (int i = 1; i < numFeatures; i++)
            {
                ptVal = values[i];
                // Missing inputs keep -999 so later steps can still recognize them; they are only
                // set to zero just before a network runs.
                if (ptVal == BAD_VALUE)
                {
                    badValueCount++;
                }
                else
                {
                    ptVal -= ((maxFeatures[i] + minFeatures[i]) / 2) * 1;
                    ptVal /= ((maxFeatures[i] - minFeatures[i]) / 2) * 1;
                }
                features[i] = ptVal;
            }

            // When PRE_CLASSIFICATION is false, o_PreMLP stays 0 and the mlpA path is always
            // taken.
            if (PRE_CLASSIFICATION == true)
            {
                for (int j = 0; j < numFeatures; j++)
                {
                    inputFeatures[j] = features[j];
                    if (inputFeatures[j] == -999)
                    {
                        inputFeatures[j] = 0;
                    }
                }

                this.weights = NewLsiWeightsField.preMLP_Weights;

                for (int node = 1; node <= numHiddenNodes; node++)
                {
                    hidden[node - 1] = calculateOutput(numFeatures, inputFeatures, weights[node], false);
                }

                o_PreMLP = calculateOutput(numHiddenNodes, hidden, weights[0], false);
            }
            if (o_PreMLP > .5)
            {
                mlpBCount++;
                // Denormalize
                double[] mins = { 3, 69, 59, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 69, 0, -1, -1 };
                double[] maxs = { 15, 168, 144, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 157, 104, 1, 1 };

                // Undoes the field scaling, then rescales each present feature to the fixed mins
                // and maxs ranges used with the mlpB weights; missing values stay -999.
                for (int m = 0; m < numFeatures; m++)
                {
                    ptVal = features[m];
                    if (ptVal != BAD_VALUE)
                    {
                        ptVal *= ((maxFeatures[m] - minFeatures[m]) / 2) * 1;
                        ptVal += ((maxFeatures[m] + minFeatures[m]) / 2) * 1;

                        // Normalize
                        ptVal -= ((maxs[m] + mins[m]) / 2) * 1;
                        ptVal /= ((maxs[m] - mins[m]) / 2) * 1;
                        features[m] = ptVal;
                    }
                }
                this.weights = NewLsiWeightsField.mlpB_Weights;
            }
            else
            {
                mlpACount++;
                if (hasGCS == false)
                {
                    this.weights = weightsForGCS;
                }
                else
                {
                    this.weights = weightsForNoGCS;
                }
            }

            // Zero is the midpoint of every scaled range, so a missing input enters the network as
            // the middle of its range.
            for (int n = 0; n < numFeatures; n++)
            {
                if (features[n] == -999)
                {
                    features[n] = 0;
                }
            }
            writeString = true;
            for (int node = 1; node <= numHiddenNodes; node++)
            {
                hidden[node - 1] = calculateOutput(numFeatures, features, weights[node], false);
            }

            oPT = calculateOutput(numHiddenNodes, hidden, weights[0], false);
            mlpOutput = oPT;
            toReturn = mlpOutput;
        }

        /// <summary>
        /// Calculate output with a sigmoid logistic function.
        /// </summary>
        /// <param name="numInputs"></param>
        /// <param name="inputs">Neural network input values.</param>
        /// <param name="weights">Neural network weights.</param>
        /// <param name="scale"></param>
        /// <returns>Output, a value from 0 - 1.</returns>
        private double calculateOutput(int numInputs, double[] inputs, double[] weights, bool scale)
        {
            // weights[0] is the bias and weights[i] multiplies inputs[i - 1], so each row needs
            // numInputs + 1 entries.
            double output = weights[0];
            for (int i = 1; i <= numInputs; i++)
            {
                output += weights[i] * inputs[i - 1];
            }
            // Sums beyond ±45 go straight to 0 or 1 without calling Math.Exp.
            if (output < -45)
                output = 0;
            else if (output > 45)
                output = 1;
            else
            {
                if (scale) // scale it between -1 and 1
                    output = output / 15;
                // Logistic output: a sum of 0 gives 0.5, and a sum of 2 gives about 0.88.
                output = 1 / (1 + Math.Exp(-1 * output));
            }

            return output;
        }
    }
}
